/*
 * Wraps a moving 2D body around the screen edges and caps its speed. Horizontally it mirrors x
 * once the body passes a viewport edge, and it sends the body back to the PlayerSpawner if it
 * drifts far off or stays outside too long. Vertically it mirrors y near the top or bottom. The
 * passedMiddle and lastVelocity fields block a second wrap right after one, until the body reaches
 * the middle or reverses direction.
 */
using UnityEngine;

public class respawn : MonoBehaviour {
	
	private Rigidbody2D rigidBody;
	private float maxSpeed = 15;
	
	private int lastXVelocity;
	private int lastYVelocity;
	
	private bool passedMiddleX = true;
	private bool passedMiddleY = true;
	
	private float outsideSince;
	public float respawnAt = 0.02f;
	
	public float maxSecondsOutside = 2f;
	
	public float resetAt = 1f;

	private float lastRespawn;
	private int spawnCounter;

	// Use this for initialization
	void Start () {
		this.rigidBody = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		this.checkX();
		this.checkY();
		
		// The limit is checked per axis but applied to the whole vector; for example, velocity
		// (20, 5) is rescaled to length 15 in the same direction.
		if(Mathf.Abs(this.rigidBody.velocity.x) > this.maxSpeed ||
			Mathf.Abs(this.rigidBody.velocity.y) > this.maxSpeed) {

			Vector3 v = this.rigidBody.velocity.normalized;
			v *= this.maxSpeed;
			this.rigidBody.velocity = v;
		}
	}
	
	void checkX() {
		Vector3 camPos = Camera.main.WorldToViewportPoint(transform.position);
		// Reaching the middle band of the viewport, from 0.3 to 0.7, re-arms horizontal wrapping.
		if(!this.passedMiddleX && camPos.x > 0.3 && camPos.x < 0.7) {
			this.passedMiddleX = true;
		}
		
		// way to outside
		if(camPos.x < -this.resetAt || camPos.x > 1 + this.resetAt || 
			(
				(this.outsideSince > 0 && Time.time - this.outsideSince > this.maxSecondsOutside) 
				&& (camPos.x < 0 || camPos.x > 1)
			)) {
			
			GameObject playerSpawner = GameObject.Find("PlayerSpawner");
			
			this.SetPosition(new Vector2(playerSpawner.transform.position.x, playerSpawner.transform.position.y));
		}
		
		// track outside duration
		if(camPos.x < 0.0f || camPos.x > 1.0f) {
			// Only the first frame outside records the time, so the duration counts from when the
			// body left.
			if(this.outsideSince == 0) {
				this.outsideSince = Time.time;
			}
			
		}
		else {
			this.outsideSince = 0;
		}
		
		
		// Wrapping is allowed once the body is past the middle, before its first wrap, or after it
		// reverses from the last wrap's direction.
		if(this.passedMiddleX || 
			this.lastXVelocity == 0 || 
			(this.lastXVelocity == -1 && rigidBody.velocity.x > 0 || this.lastXVelocity == 1 && rigidBody.velocity.x < 0)){
			
				if(camPos.x < -this.respawnAt || camPos.x > 1 + this.respawnAt) {
				
					Debug.Log(camPos.x + " : " + this.spawnCounter);
					this.lastXVelocity = this.rigidBody.velocity.x > 0 ? 1 : -1;
					
					// Mirrors around world x = 0; for example, x = 9 becomes -9.
					float x = transform.position.x * -1;
			
					this.SetPosition(new Vector2(x, transform.position.y));

					this.passedMiddleX = false;
					
					this.lastRespawn = Time.time;
					this.spawnCounter ++;
					
				}
		}
		
		// spawnCounter counts wraps in quick succession and resets after one second without a
		// wrap; it is only logged.
		if((Time.time - this.lastRespawn) > 1.0f) {
			this.spawnCounter = 0;
		}


	}
	
	private void SetPosition(Vector2 vector) {

		this.transform.position =  vector;
		// Trails are cleared so the jump draws no streak across the screen; an ItemDrop carries
		// several child trails under Trails.
		if(this.gameObject.tag == "ItemDrop") {
			
			Transform trails = this.transform.Find("Trails");
			foreach(Transform child in trails) {
				
				child.GetComponent<TrailRenderer>().Clear();
			}
		}
		else {
			this.GetComponent<TrailRenderer>().Clear();
		}
	}
	
	void checkY() {
		if(!this.passedMiddleY) {
			// Vertical re-arming uses world y between -2 and 2 rather than viewport space.
			if(this.gameObject.transform.position.y < 2 && this.gameObject.transform.position.y > -2) {
				this.passedMiddleY = true;
			}
		}
		
		Vector3 position = Camera.main.WorldToViewportPoint(transform.position);
		if(this.passedMiddleY || 
			this.lastYVelocity == 0 || 
			(this.lastYVelocity == -1 && rigidBody.velocity.y > 0 || this.lastYVelocity == 1 && rigidBody.velocity.y < 0)){
			
				// Wraps within 2.5% of the top or bottom edge, mirroring y around 0 in the same
				// way as x.
				if(position.y < 0.025 || position.y > 0.975) {
				
					this.lastYVelocity = this.rigidBody.velocity.y > 0 ? 1 : -1;
					
					float y = transform.position.y * -1;
					
					
					this.transform.position = new Vector2(transform.position.x, y);
				
				
					if(this.gameObject.tag == "ItemDrop") {
						
						Transform trails = this.transform.Find("Trails");
						foreach(Transform child in trails) {
							
							child.GetComponent<TrailRenderer>().Clear();
						}
					}
					else {
						this.GetComponent<TrailRenderer>().Clear();
					}

					this.passedMiddleY = false;
				}
		}
	}
}
