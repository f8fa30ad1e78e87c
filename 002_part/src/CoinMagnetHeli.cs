/*
 * Same pull as the car magnet, but it follows the first CarHeli found and aims 0.5 units above its
 * Target() point. The object is pulled only within 40 units and destroys itself 10 seconds after
 * Start.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinMagnetHeli : MonoBehaviour
{
    private bool coinmagnet;
    public CarHeli target;
    public float smoothTime;
    private Vector3 velocity;
    private Vector3 targetPosition;
    private float dist;
    public CoinMagnetHeli()
    {
        this.smoothTime = 0.3f;
        this.velocity = Vector3.zero;
        return;
    }
    
    public virtual void Start()
    {
        this.coinmagnet = true;
        // 15 overrides the constructor and Inspector values, so each frame covers deltaTime*15 of
        // the gap, a quarter at 60 fps.
        this.smoothTime = 15f;
        Destroy(this.gameObject, 10f);
        this.target = (CarHeli)FindObjectOfType(typeof(CarHeli));
        return;
    }
    
    public virtual void Update()
    {
        if (!this.coinmagnet)
        {
            return;
        }
        // Target() is read every frame, so the pull follows the helicopter as it moves.
        this.targetPosition = this.target.Target();
        this.dist = Vector3.Distance(this.targetPosition, this.transform.position);
        if (this.dist < 40)
        {
            this.transform.position = new Vector3(Mathf.Lerp(this.transform.position.x, this.targetPosition.x, Time.deltaTime * this.smoothTime), Mathf.Lerp(this.transform.position.y, this.targetPosition.y + 0.5f, Time.deltaTime * this.smoothTime), Mathf.Lerp(this.transform.position.z, this.targetPosition.z, Time.deltaTime * this.smoothTime));
        }
        return;
    }
    
}
