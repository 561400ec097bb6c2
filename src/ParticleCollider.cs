/*
 * Damages the player from a particle emitter. Each frame every particle is tested with a ray from
 * the main camera, and a particle whose ray first hits the Player deals Demage and has its energy
 * zeroed.
 */
using UnityEngine;

public class ParticleCollider : MonoBehaviour {

	public int Demage=5;

	Transform _thisTransform;

	Particle[] particle;
	RaycastHit hit;
	
	Transform _camera;

	void Start () 
	{
		_thisTransform=transform;
	}
	
	void Update () 
	{

rayTest();

	}

	void rayTest()
	{

if(_camera==null)
{

_camera=Camera.mainCamera.transform;

}




particle=_thisTransform.particleEmitter.particles;

for( int i=0;i<particle.Length;i++)
{

	if(Physics.Raycast(_camera.position,particle[i].position-_camera.position, out hit,1000))
	{

		if(hit.collider.tag == "Player")
		{
		PlaneMaster.ApplyDamage(Demage);
		particle[i].energy=0;
		_thisTransform.particleEmitter.particles=particle;
		}

	}

}

	}
}
