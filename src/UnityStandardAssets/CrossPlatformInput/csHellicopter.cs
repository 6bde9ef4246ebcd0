/*
 * Flies a Rigidbody helicopter. FixedUpdate pushes it along its own up axis with a force scaled by
 * UpDownVelocity. It also eases its rotation toward pitch, yaw and roll built from input axes and
 * keys. Update adjusts UpDownVelocity from the UpDown input and toggles the engine. All of this
 * runs only while EngineTurnOnOff is set, and Start sets it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class csHellicopter : MonoBehaviour
    {
        public enum ControlState
        {
            Mouse, KeyBoard
        }

        public KeyCode UpKey, DownKey, FrontSpin, BackWardSpin, LeftTurn, RightTurn, LeftSpin, RightSpin, EngineOnOffKey;

        /// <summary>
        /// Lift scale, kept between 0.1 and 1 by CheckUpDownVelocity.
        /// </summary>
        private float UpDownVelocity;
        public float UpDownValue;         //Value should be 'Mass of the Aircraft(rigidbody)' / 'Motor Force( child of aircraft)' * 9.8(normaly gravitational acceleration)

        public Scrollbar SBT;

        float UpDown, yUpDown;
        float Pitch;
        float UpDownTurn, yUpDownTrun;

        float Yaw;
        float LeftRightTurn, yLeftRightTurn;
        float Roll;
        float LeftRightSpin, yLeftRightSpin;

        bool EngineTurnOnOff;
        float EngineValue;

        public ControlState ControlType;

        void FixedUpdate()
        {
            if (EngineTurnOnOff)
            {
                GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * UpDownValue * UpDownVelocity);

                // Above 500 an opposite force cancels the lift. Below 200 a second push doubles
                // it, driving height back toward the 200–500 range.
                if (transform.position.y > 500.0f)
                {
                    GetComponent<Rigidbody>().AddRelativeForce(-Vector3.up * UpDownValue * UpDownVelocity);
                }
                else if (transform.position.y < 200.0f)
                {
                    GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * UpDownValue * UpDownVelocity);
                }

                //Up&Down
                UpDown = KeyValue(DownKey, UpKey, UpDown, ref yUpDown, 1.5f, 0.01f);

                //UpDownSpin
                UpDownTurn = CrossPlatformInputManager.GetAxis("Vertical");
                Pitch += -UpDownTurn * Time.fixedDeltaTime * 0.01f;
                // Pitch and roll stay within ±1.2 radians, about 69°.
                Pitch = Mathf.Clamp(Pitch, -1.2f, 1.2f);

                //LeftRightTurnControlValue
                LeftRightTurn = CrossPlatformInputManager.GetAxis("Horizontal");
                Yaw += LeftRightTurn * Time.fixedDeltaTime * 0.01f;

                //LeftRightSpin
                LeftRightSpin = KeyValue(LeftSpin, RightSpin, LeftRightSpin, ref yLeftRightSpin, 1.0f, 0.1f);
                Pitch += UpDownTurn * Time.fixedDeltaTime;
                Pitch = Mathf.Clamp(Pitch, -1.2f, 1.2f);

                Yaw += LeftRightTurn * Time.fixedDeltaTime;

                Roll += -LeftRightSpin * Time.fixedDeltaTime;
                Roll = Mathf.Clamp(Roll, -1.2f, 1.2f);

                // The slerp covers 1.5 × fixedDeltaTime of the remaining turn each step, which is
                // 3% at 0.02 s.
                transform.rotation = Quaternion.Slerp(transform.rotation,
                Quaternion.EulerRotation(Pitch, Yaw, Roll), Time.fixedDeltaTime * 1.5f);
            }
        }

        void Start()
        {
            EngineTurnOnOff = true;
        }

        /// <summary>
        /// Maps the scrollbar to UpDown. Above 0.5 the value is kept, between 0 and 0.5 it is
        /// negated, and 0 gives −1. Exactly 0.5 leaves UpDown unchanged.
        /// </summary>
        public void Throtlle()
        {
            if (SBT.value > 0.5f)
            {
                UpDown = SBT.value;
            }
            else if (SBT.value < 0.5f && SBT.value > 0.0f)
            {
                UpDown = SBT.value * -1;
            }

            if (SBT.value == 0.0f)
            {
                UpDown = -1.0f;
            }
        }

        void Update()
        {
            MotorVelocityContorl();
            EngineControl();
        }

        /// <summary>
        /// Key A lowers the value and key B raises it, at Speed per second. With neither key held,
        /// the value eases back to 0. The result is always within -1..1.
        /// </summary>
        float KeyValue(KeyCode A, KeyCode B, float Value, ref float yValue, float Speed, float SmoothTime)
        {
            if (Input.GetKey(A))
            {
                Value += -Time.deltaTime * Speed;
            }
            else if (Input.GetKey(B))
            {
                Value += Time.deltaTime * Speed;
            }
            else
            {
                // yValue carries SmoothDamp's velocity between calls, so each axis keeps its own
                // field.
                Value = Mathf.SmoothDamp(Value, 0.0f, ref yValue, SmoothTime);
            }

            Value = Mathf.Clamp(Value, -1.0f, 1.0f);

            return Value;
        }
   
        void MotorVelocityContorl()
        {
            if (EngineTurnOnOff)
            {
                // This is the lift level that balances gravity: mass 100, gravity −9.81 and
                // UpDownValue 2000 give about 0.49.
                float hoverValue = Mathf.Abs(GetComponent<Rigidbody>().mass * Physics.gravity.y) / UpDownValue;

                if (UpDown != 0.0f)
                {
                    // Adds 1.2 × UpDown per frame, so full input reaches the limit of 1 within one
                    // frame.
                    UpDownVelocity += UpDown * 1.2f;
                }
                else
                {
                    // With no input, lift drifts toward the hover level.
                    UpDownVelocity = Mathf.Lerp(UpDownVelocity, hoverValue, Time.deltaTime);
                }
            }

            // Clamping happens even while the engine is off.
            CheckUpDownVelocity();
        }

        void CheckUpDownVelocity()
        {
            if (UpDownVelocity > 1.0f)
            {
                UpDownVelocity = 1.0f;
            }
            else if (UpDownVelocity < 0.1f)
            {
                UpDownVelocity = 0.1f;
            }
        }

        void EngineControl()
        {
            if (Input.GetKeyDown(EngineOnOffKey))
            {
                if (EngineTurnOnOff)
                {
                    EngineTurnOnOff = false;
                }
                else
                {
                    EngineTurnOnOff = true;
                }
            }

            // EngineValue rises at 1 per second and falls at 0.5 per second, so shutting down from
            // full takes 2 s.
            if (EngineTurnOnOff)
            {
                if (EngineValue < 1.0f)
                {
                    EngineValue += Time.deltaTime ;
                }

                if (EngineValue >= 1.0f)
                {
                    EngineValue = 1.0f;
                }
            }
            else if (!EngineTurnOnOff)
            {
                if (EngineValue > 0.0f)
                {
                    EngineValue -= Time.deltaTime / 2 ;
                }

                if (EngineValue <= 0.0f)
                {
                    EngineValue = 0.0f;
                }
            }
        }
    }
}
