/*
 * A melee enemy pinned to its starting x that faces the Player-tagged object and walks toward it
 * at speed 5 while grounded. It loops attack1 when the player is more than 5 behind and no more
 * than 4 ahead in z. It destroys itself once the player is more than 10 units behind. Movement
 * stops while it or PlayerControl is dead, and Die shrinks it and destroys it after five seconds.
 */
using UnityEngine;



[System.Serializable]
public class EnemyControl : MonoBehaviour {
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


	public virtual void Awake () {
		MyXPos = transform.position.x;
	}


    public virtual void Start() {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        target = GameObject.FindWithTag("Player");
        targettrans = target.transform;
        myTransform = transform;
        MyAnimation.wrapMode = WrapMode.Loop;
        MyAnimation.Play("move_loop");
        speed = 5;
        Dead = false;
    }

    public virtual void Update() {
        //this should be the same as the "Fixed X-Position" script
		Vector3 position = transform.position;
		position.x = MyXPos;
		transform.position = position;
        dist = targettrans.position.z - myTransform.position.z;
        // Example: dist 3 plays attack1, while dist 6 falls through to the walking branch.
        if (!(dist > 4) && !Dead && !(dist <= -5) && !PlayerControl.Dead) {
            MyAnimation.wrapMode = WrapMode.Loop;
            MyAnimation.Play("attack1");
        } else if (!(dist >= -10)) {
            Destroy(gameObject);
        } else if (controller.isGrounded && !Dead) {
            moveDirection = new Vector3(0, 0, speed);
            moveDirection = transform.TransformDirection(moveDirection);
        }
        if (!Dead) {
            transform.LookAt(targettrans);
        }
        // Gravity accumulates into y at 20 units per second squared on every frame.
        moveDirection.y = moveDirection.y - (gravity * Time.deltaTime);
        if (!Dead && !PlayerControl.Dead) {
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
        // After the first call, Dead blocks movement, facing and attacks, and later calls do
        // nothing.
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
            MyAnimation.Play("death");
            Destroy(gameObject, 5);
        }
    }
    public void Main() {}
}
