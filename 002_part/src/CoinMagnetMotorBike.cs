/*
 * Same pull as the car magnet, but it follows the first CarMotorBike found and aims 0.5 units
 * above its Target() point. The object is pulled only within 40 units and is destroyed 10 seconds
 * after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinMagnetMotorBike : MonoBehaviour
{
    private bool coinmagnet;
    public CarMotorBike target;
    public float smoothTime;
    private Vector3 velocity;
    private Vector3 targetPosition;
    private float dist;
    public CoinMagnetMotorBike()
    {
        this.smoothTime = 0.3f;
        this.velocity = Vector3.zero;
        return;
    }
    
    public virtual void Start()
    {
        this.coinmagnet = true;
        // With 15, Lerp moves deltaTime*15 of the remaining distance per frame, e.g. 0.25 at 60
        // fps, and snaps fully below 15 fps.
        this.smoothTime = 15f;
        Destroy(this.gameObject, 10f);
        this.target = (CarMotorBike)FindObjectOfType(typeof(CarMotorBike));
        return;
    }
    
    public virtual void Update()
    {
        if (!this.coinmagnet)
        {
            return;
        }
        this.targetPosition = this.target.Target();
        this.dist = Vector3.Distance(this.targetPosition, this.transform.position);
        // Beyond 40 units the object stays still until it is destroyed by the timer.
        if (this.dist < 40)
        {
            this.transform.position = new Vector3(Mathf.Lerp(this.transform.position.x, this.targetPosition.x, Time.deltaTime * this.smoothTime), Mathf.Lerp(this.transform.position.y, this.targetPosition.y + 0.5f, Time.deltaTime * this.smoothTime), Mathf.Lerp(this.transform.position.z, this.targetPosition.z, Time.deltaTime * this.smoothTime));
        }
        return;
    }
    
}
