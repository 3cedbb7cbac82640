using UnityEngine;

public class DestroyOutOfCamera : MonoBehaviour
{

    [HideInInspector]

    public SpriteRenderer image;

    // Start is called before the first frame update
    public void Start()
    {
        image = this.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Removal is delayed by one second once the object is found outside
        // the view.
        if (!CameraRendering.IsVisibleFrom(image, Camera.main))
        {
            Destroy(gameObject, 1); 
        }
    }
}
