/*
 * On Awake, applies one randomly chosen texture to every renderer in MyBody so all the parts
 * match.
 */
using UnityEngine;


[System.Serializable]
public class CarGrabTextures : MonoBehaviour {


private int randmaterial;
public Texture2D[] MyMaterial;

public Renderer[] MyBody;

	






public virtual void Awake () {

// The integer overload excludes 12, so indices run from 0 to 11.
randmaterial = Random.Range(0, 12);

foreach (Renderer MyPart in MyBody) {
MyPart.material.mainTexture = MyMaterial[randmaterial];
    }


}



public virtual void Main () {}
}
