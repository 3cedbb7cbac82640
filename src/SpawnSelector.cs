using UnityEngine;

public class SpawnSelector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Virtual so a subclass can supply another muzzle transform. GunScript collects these at
    /// start.
    /// </summary>
    public virtual Transform GetTransform()
    {
        return this.transform;
    }
}
