using UnityEngine;
using System.Collections;

[System.Serializable]
public class Ringcollider : MonoBehaviour 
{
    public Renderer Boundary;

    IEnumerator OnControllerColliderHit( ControllerColliderHit entity ) 
    {
        if( entity.transform.name == "Boundary" ) 
        {
            print("CollisionWithPlayer");
            // The enabled check stops a hit during the two-second wait from starting another
            // timer, so the renderer shows for two seconds and then hides.
            if( !Boundary.enabled ) 
            {
                Boundary.enabled = true;
                yield return new WaitForSeconds( 2 );
                Boundary.enabled = false;
            }
        }
    }

    void Main() 
    {
    }
}
