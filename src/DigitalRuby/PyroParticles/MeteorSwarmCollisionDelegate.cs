/*
 * Callback signature that receives the swarm script and the meteor object involved.
 */
namespace DigitalRuby.PyroParticles
{
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, UnityEngine.GameObject meteor);
}
