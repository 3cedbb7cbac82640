using UnityEngine;


public class DestroyByBoundary : MonoBehaviour
{
    /// <summary>
    /// Anything other than the Player that leaves the boundary trigger is destroyed one second
    /// later.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {

        if (other.tag == "Player")
        {
        }
        else //Destroy Enemy if it gets out without killing Player
            Destroy(other.gameObject, 1);
    }
}
