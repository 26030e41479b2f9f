using UnityEngine;

public class ContinousForce : MonoBehaviour {
    public float xForce = 1;
    public float yForce = 1;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Only direct children get the force, and it is applied each frame, so its effect depends
        // on the frame rate.
        foreach(Transform child in this.transform)
        {
            Rigidbody2D childRigid = child.GetComponent<Rigidbody2D>();
            if (childRigid != null)
            {

                childRigid.AddForce(new Vector2(this.xForce, this.yForce));
            }
            
        }
    }
}
