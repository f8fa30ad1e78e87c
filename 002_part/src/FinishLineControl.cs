/*
 * Destroys its object ten seconds after start; EmitFireWorks lets other code emit particles from
 * the FireWorks emitter.
 */
using UnityEngine;

[System.Serializable]
public class FinishLineControl : MonoBehaviour {
    public ParticleEmitter FireWorks;
    public virtual void EmitFireWorks() {
        FireWorks.Emit();
    }
    public virtual void Start() {
        Destroy(gameObject, 10);
    }
    public void Main() {
    }
}
