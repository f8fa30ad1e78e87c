/*
 * A shooting enemy pinned to its starting x. While alive, it faces the Player-tagged object, falls
 * under accumulated gravity through its CharacterController, and fires a rocket every three
 * seconds when the player is alive and between 5 behind and 30 ahead in z. Once the player is more
 * than 10 units behind, it destroys itself. Die puts it in a shrunken, non-colliding state with a
 * death animation and removes it five seconds later.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBotControl : MonoBehaviour {
    private float speed;
    private float gravity = 20.0f;

    private CharacterController controller;

    private Vector3 moveDirection = Vector3.zero;
    public GameObject target;
    private Transform targettrans;
    private float dist;
    private Transform myTransform;
    public Animation MyAnimation;
    private float MyXPos;
    private bool Dead;
    public Collider MyCollider;
    private int whichanim;
    public GameObject rocket;
    public AudioClip rocketsnd;
    /// <summary>
    /// Seconds between rockets; nextFire holds the earliest Time.time for the next shot.
    /// </summary>
    private float fireRate = 3.0f;
    private float nextFire;
    public virtual void Awake () {
		// The starting x is captured in Awake so that Update can pin the bot to it every frame.
		MyXPos = transform.position.x;
	}


    public virtual void Start() {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        target = GameObject.FindWithTag("Player");
        targettrans = target.transform;
        myTransform = transform;
        // Integer Random.Range excludes 10, so the roll is 0 to 9: 0 to 3 plays idle-1, 4 to 7
        // idle-2, and 8 or 9 idle-3.
        whichanim = Random.Range(0, 10);
        MyAnimation.wrapMode = WrapMode.Loop;
        if (whichanim <= 3) {
            MyAnimation.Play("idle-1");
        } else if (whichanim <= 7) {
            MyAnimation.Play("idle-2");
        }
        else
        {
            MyAnimation.Play("idle-3");
        }
        speed = 5;
        Dead = false;
    }

    public virtual void Update() {
        if (!Dead) {
            transform.LookAt(targettrans);
        }
		//this should be the same as the "Fixed X-Position" script
		Vector3 position = transform.position;
		position.x = MyXPos;
		transform.position = position;
        dist = targettrans.position.z - myTransform.position.z;
        // Example: dist 12 at time 7 with nextFire 6 fires a rocket and sets nextFire to 10.
        if (!(PlayerControl.Dead) && !(dist > 30) && !Dead && !(dist <= -5) && !(Time.time <= nextFire)) {
            nextFire = Time.time + fireRate;
            MyAnimation.wrapMode = WrapMode.Once;
            MyAnimation.Play("shoot2");
            GetComponent<AudioSource>().PlayOneShot(rocketsnd);
            var rocketinstance = Instantiate(rocket, myTransform.position, rocket.transform.rotation);
        } else if (!(dist >= -10)) {
            Destroy(gameObject);
        }
        moveDirection.y = moveDirection.y - (gravity * Time.deltaTime);
        if (!Dead) {
            controller.Move(moveDirection * Time.deltaTime);
        }
    }
    public virtual void OnControllerColliderHit(ControllerColliderHit hit) {
        if (hit.gameObject.tag == "Coin" && !Dead) {
            Destroy(hit.gameObject);
        }
        if (hit.gameObject.tag == "DeathCollider" && !Dead) {
            Destroy(hit.gameObject);
        }
    }
    
    public virtual void Die() {
        if (!Dead) {
            Dead = true;
            controller.height = 0.2f;
            controller.radius = 0.2f;
            controller.center = new Vector3(0, -0.77f, 0);
            moveDirection = new Vector3(0, 5, 0);
            moveDirection = transform.TransformDirection(moveDirection);
            MyCollider.isTrigger = true;
            controller.detectCollisions = false;
            GetComponent<Collider>().enabled = false;
            MyAnimation.wrapMode = WrapMode.Once;
            // Picks the death animation from the start roll: 0 to 2 plays death1, 3 or 4 death2, 5
            // to 7 death3, and 8 or 9 death4.
            if (whichanim <= 2) {
                MyAnimation.Play("death1");
            }
            else if (whichanim <= 4) {
                MyAnimation.Play("death2");
            }
            else if (whichanim <= 7) {
                MyAnimation.Play("death3");
            }
            else
            {
                MyAnimation.Play("death4");
            }
            Destroy(gameObject, 5);
        }
    }
    public void Main() {}
}
