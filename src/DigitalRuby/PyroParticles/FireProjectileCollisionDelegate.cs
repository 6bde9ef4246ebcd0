/*
 * Callback signature that receives the projectile script and a world position.
 */
namespace DigitalRuby.PyroParticles
{
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, UnityEngine.Vector3 pos);
}
