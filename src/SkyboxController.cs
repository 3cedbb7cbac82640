/*
 * Picks one material from skyboxes at random on start and applies it to this object's mesh.
 */
using UnityEngine;

public class SkyboxController : MonoBehaviour
{
    public Material[] skyboxes;
    public MeshRenderer meshRenderer;

    public void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.material = skyboxes[Random.Range(0, skyboxes.Length)];

    }
}
