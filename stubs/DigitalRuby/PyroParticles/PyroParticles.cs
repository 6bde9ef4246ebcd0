// Stand-in for the Pyro Particles scripts (not the package) that the two collision delegates name.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript : MonoBehaviour
	{
	}

	public class MeteorSwarmScript : MonoBehaviour
	{
	}
}
