/*
 * Draws a beam from this object to the player as a separate Linghting object made of two crossed,
 * double-sided quads. Start creates that object at the world origin with its mesh and material.
 * Update then rewrites the eight vertices each frame in world coordinates, which works because the
 * object stays at the origin, and hides the beam when there is no player. The Linghting tag is how
 * L6Boss3 finds and destroys these objects.
 */
using UnityEngine;

public class lineLinghting : MonoBehaviour {


  private GameObject linghting;
public Material mat;


Transform[] linghtingPoint=new Transform[2];

	void Start () {

	// Both ends start at this transform, so the first mesh has zero length until Update points the
	// far end at the player.
	linghtingPoint[0]=transform;

	linghtingPoint[1]=transform;

	linghting=new GameObject("Linghting");
		linghting.tag="Linghting";
	linghting.transform.position=Vector3.zero;
	linghting.AddComponent<MeshRenderer>();

 
	linghting.AddComponent<MeshFilter>();
	linghting.AddComponent<propeller>();

        Mesh mesh = new Mesh();

        Vector3[] verts = new Vector3[8];
        verts[0] = linghtingPoint[0].position+new Vector3(0, 0, 1);
        verts[1] = linghtingPoint[0].position+new Vector3(0, 0, -1);
        verts[2] = linghtingPoint[1].position+new Vector3(0, 0, 1);
        verts[3] = linghtingPoint[1].position+new Vector3(0, 0, -1);
        	
		verts[4] = linghtingPoint[0].position+new Vector3(0, 1, 0);
        verts[5] = linghtingPoint[0].position+new Vector3(0, -1, 0);
        verts[6] = linghtingPoint[1].position+new Vector3(0, 1, 0);
        verts[7] = linghtingPoint[1].position+new Vector3(0, -1, 0);
    		
	
        mesh.vertices = verts; 

        Vector2[] uvs = new Vector2[8];
        uvs[0] = new Vector2(1, 0);
        uvs[1] = new Vector2(0, 0);
        uvs[2] = new Vector2(1, 1);
        uvs[3] = new Vector3(0, 1);
     	
		uvs[4] = new Vector2(1, 0);
        uvs[5] = new Vector2(0, 0);
        uvs[6] = new Vector2(1, 1);
        uvs[7] = new Vector3(0, 1);


        mesh.uv = uvs;

        // Each quad is listed in both windings so it shows from either side; vertices 0 to 3 form
        // the flat quad and 4 to 7 the upright one.
        mesh.triangles = new int[] {0,2,1,1,2,3,0,1,2,1,3,2,4,6,5,5,6,7,4,5,6,5,7,6};

        linghting.GetComponent<MeshFilter>().mesh = mesh;

        linghting.GetComponent<MeshRenderer>().material = mat;

	}
	
	void Update () {

		if(Master.gameState != GameState.Running) return; 

	

		if(PlaneMaster.Player)
		{
			linghtingPoint[1] = PlaneMaster.Player.transform; 
			linghting.renderer.enabled=true; 

		}
		else
		{
			linghting.renderer.enabled=false;
			return;

		}

		

		linghting.transform.position=Vector3.zero;
		
		Mesh mesh=linghting.GetComponent<MeshFilter>().mesh;


		Vector3[] verts = new Vector3[8];
        // The flat quad is widened up to 2 units each side along the cross product of the beam
        // direction and up, which is horizontal and across the beam. The upright quad spans 2
        // units above and below.
        verts[0] = linghtingPoint[0].position+Vector3.Cross((linghtingPoint[0].position-linghtingPoint[1].position).normalized*2,Vector3.up);
	verts[1] = linghtingPoint[0].position-Vector3.Cross((linghtingPoint[0].position-linghtingPoint[1].position).normalized*2,Vector3.up);
verts[2] = linghtingPoint[1].position+Vector3.Cross((linghtingPoint[0].position-linghtingPoint[1].position).normalized*2,Vector3.up);
verts[3] = linghtingPoint[1].position-Vector3.Cross((linghtingPoint[0].position-linghtingPoint[1].position).normalized*2,Vector3.up);
        	
		verts[4] = linghtingPoint[0].position+new Vector3(0, 2, 0);
        verts[5] = linghtingPoint[0].position+new Vector3(0, -2, 0);
        verts[6] = linghtingPoint[1].position+new Vector3(0, 2, 0);
        verts[7] = linghtingPoint[1].position+new Vector3(0, -2, 0);
    		
	
        mesh.vertices = verts; 



	}
}
