/*
 * Contract for handling a collision reported against a given game object.
 */
namespace DigitalRuby.PyroParticles
{
    public interface ICollisionHandler
    {
        void HandleCollision(UnityEngine.GameObject obj, UnityEngine.Collision c);
    }
}
