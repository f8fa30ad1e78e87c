/*
 * Pulls this object toward the point returned by the Car's Target() while it is within 40 units,
 * and destroys the object 10 seconds after Start. On each frame every axis moves a fraction
 * Time.deltaTime * smoothTime of the remaining gap, with Y aimed 2.5 units above the target.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinMagnet : MonoBehaviour
{
    private bool coinmagnet;
    public Car target;
    public float smoothTime;
    private Vector3 velocity;
    private Vector3 targetPosition;
    private float dist;
    public CoinMagnet()
    {
        this.smoothTime = 0.3f;
        this.velocity = Vector3.zero;
        return;
    }
    
    public virtual void Start()
    {
        this.coinmagnet = true;
        // Replaces the constructor's 0.3 and any Inspector value. At 60 fps this closes 15/60 =
        // 0.25 of the gap per frame, and below 15 fps Lerp clamps and snaps straight to the
        // target.
        this.smoothTime = 15f;
        Destroy(this.gameObject, 10f);
        // Only the first Car found is followed; if none exists, target is null and Update throws.
        this.target = (Car)FindObjectOfType(typeof(Car));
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
        if (this.dist < 40)
        {
            this.transform.position = new Vector3(Mathf.Lerp(this.transform.position.x, this.targetPosition.x, Time.deltaTime * this.smoothTime), Mathf.Lerp(this.transform.position.y, this.targetPosition.y +  2.5f, Time.deltaTime * this.smoothTime), Mathf.Lerp(this.transform.position.z, this.targetPosition.z, Time.deltaTime * this.smoothTime));
        }
        return;
    }
    
}
