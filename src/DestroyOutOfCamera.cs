using UnityEngine;

public class DestroyOutOfCamera : MonoBehaviour
{

    [HideInInspector]

    public SpriteRenderer image;

    float outOfView;

    // Start is called before the first frame update
    public void Start()
    {
        image = this.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. The object is removed once it has stayed outside the view for one
        // second; coming back into view starts the count again.
        if (!CameraRendering.IsVisibleFrom(image, Camera.main))
        {
            outOfView += Time.deltaTime;
            if (outOfView > 1)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            outOfView = 0;
        }
    }
}
