/*
 * Spins a pickup or mine every frame and, in some levels, slides it along world X and destroys it
 * once it is too far from the player. Start caches the transform, finds the object tagged
 * "Player", detaches from any parent and picks a behaviour by level name. Scene05 moves the object
 * onto the player. Scene06 and Scene15 drift it toward negative X, Scene09 and Scene10 toward
 * positive X, and any other level leaves it in place. Update checks the distance only once per
 * fireRate seconds but rotates and translates every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinControl : MonoBehaviour
{
    private Transform MyTr;
    public Transform Player;
    public bool DontRotate;
    public float X;
    public float Y;
    public float Z;
    /// <summary>
    /// Seconds between distance checks in Update; the constructor sets it to 1.
    /// </summary>
    private float fireRate;
    private float nextFire;
    public bool IsCoin;
    public bool IsMine;
    private bool MoveInSpace;
    private int Direction;
    public CoinControl()
    {
        this.fireRate = 1f;
        return;
    }
     
    public virtual void Start()
    {
        this.MyTr = this.transform;
        // If no object carries the Player tag, GetComponent is called on a null result and throws,
        // so every scene using this needs one.
        this.Player = (Transform)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Transform));
        if (this.IsMine)
        {
            // The int overload of Random.Range excludes the upper bound, so the yaw is a whole
            // degree from 0 to 359.
            this.MyTr.rotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0, 360), 0f);
        }
        if (this.MyTr.parent != null)
        {
            // Clearing the parent keeps the world position, so the spawner no longer moves or
            // rotates the object.
            this.MyTr.parent = null;
        }
        if (Application.loadedLevelName == "Scene05")
        {
            this.MyTr.position = this.Player.position;
            return;
        }
        if (Application.loadedLevelName == "Scene06")
        {
            this.MoveInSpace = true;
            this.Direction = -1;
            return;
        }
        if (Application.loadedLevelName == "Scene09")
        {
            this.MoveInSpace = true;
            this.Direction = 1;
            return;
        }
        if (Application.loadedLevelName == "Scene10")
        {
            this.MoveInSpace = true;
            this.Direction = 1;
            return;
        }
        if (Application.loadedLevelName != "Scene15")
        {
            return;
        }
        this.MoveInSpace = true;
        this.Direction = -1;
        return;
    }
     
    public virtual void Update()
    {
        if (Time.time > this.nextFire)
        {
            this.nextFire = Time.time + this.fireRate;
            // This test ignores Direction: any moving object more than 20 units behind the player
            // on X is removed, e.g. player at x=100 and coin at x=79.
            if (this.Player.position.x - 20 > this.MyTr.position.x && this.MoveInSpace)
            {
                Destroy(this.gameObject);
            }
            else if (this.MoveInSpace)
            {
                if (this.Direction == 1)
                {
                    // Objects moving toward positive X are also removed once more than 50 units
                    // ahead of the player.
                    if (this.Player.position.x + 50 < this.MyTr.position.x)
                    {
                        Destroy(this.gameObject);
                    }
                }
                else if (this.Direction == -1)
                {
                    // Objects moving toward negative X are also removed once more than 50 units
                    // behind the player; the 20-unit test above usually catches them first.
                    if (this.Player.position.x - 50 > this.MyTr.position.x)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
        }
        if (!this.DontRotate)
        {
            // X, Y and Z are scaled by 100, so Y=1 turns the object 100 degrees per second around
            // its local Y axis.
            this.MyTr.Rotate(this.X * Time.deltaTime * 100, this.Y * Time.deltaTime * 100, this.Z * Time.deltaTime * 100);
        }
        if (!this.MoveInSpace)
        {
            return;
        }
        // Moves 5 units per second along world X, signed by Direction. Space.World keeps a mine's
        // random yaw from changing its path.
        this.MyTr.Translate(Vector3.right * Time.deltaTime * (float)5 * (float)this.Direction, Space.World);
        return;
    }
     
}
