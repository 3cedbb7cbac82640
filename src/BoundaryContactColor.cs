/*
 * Keeps the player's Rigidbody2D inside the camera view and fades four edge images depending on
 * how close it is to each edge. FixedUpdate finds the view borders in world units, clamps the
 * body, sets isBoundaryContact, and starts BoundaryLimit coroutines that raise or lower image
 * alpha. The coroutines and FixedUpdate share isBoundaryContact and continueColorChange, which
 * decide when fades start and stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoundaryContactColor : MonoBehaviour
{
    [HideInInspector]
    public bool isBoundaryContact = false;
    [HideInInspector]
    public bool continueColorChange = false;
    #region SerializeField References and public
    [SerializeField]
    public Image boundaryLeft;
    [SerializeField]
    public Image boundaryRight;
    [SerializeField]
    public Image boundaryTop;
    [SerializeField]
    public Image boundaryBottom;
    #endregion

    #region Private References 
    private Rigidbody2D rb2D;
    #endregion

    void Start()
    {
        // A PlayerController must exist when Start runs, because GetComponent is called on the
        // result directly.
        rb2D = FindObjectOfType<PlayerController>().GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if(rb2D == null)
        {
            return;
        }

        #region World Calculation for boundaries
        float cameraDistance = (transform.position - Camera.main.transform.position).z;
        // Viewport (0,0) is the bottom-left corner, so leftBorder and bottomBorder come from the
        // same world point.
        float leftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, cameraDistance)).x;
        float rightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, cameraDistance)).x;
        float bottomBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, cameraDistance)).y;
        float topBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, cameraDistance)).y;
        #endregion

        // Example: with borders at x -20 and 20, x is held within -15..15, contact starts below -8
        // or above 8, and the left image fades in below -5.
        rb2D.position = new Vector3(
            Mathf.Clamp(rb2D.position.x, leftBorder +5, rightBorder -5),
            Mathf.Clamp(rb2D.position.y, bottomBorder +5, topBorder -5),
            0);

        if ( leftBorder + 12 > rb2D.position.x || rightBorder - 12 < rb2D.position.x || bottomBorder + 12 > rb2D.position.y || topBorder - 12 < rb2D.position.y)
        {
            isBoundaryContact = true;
        }
        else
        {
            isBoundaryContact = false;
        }

        // Fade-outs start only while continueColorChange is clear.
        if (!isBoundaryContact && !continueColorChange)
        {
            StartCoroutine(BoundaryLimit(boundaryLeft, -1f, false));
            StartCoroutine(BoundaryLimit(boundaryRight, -1f, false));
            StartCoroutine(BoundaryLimit(boundaryTop, -1f, false));
            StartCoroutine(BoundaryLimit(boundaryBottom, -1f, false));
        }

            // These 15-unit tests run only while contact is set, which needs 12 units on some
            // side, so a side within 15 units also fades in when another side is within 12; they
            // ignore continueColorChange and start a coroutine each physics step.
            if (isBoundaryContact && leftBorder + 15 > rb2D.position.x)
            {
                StartCoroutine(BoundaryLimit(boundaryLeft, 1f, true));

            }
            if (isBoundaryContact && rightBorder - 15 < rb2D.position.x)
            {
                StartCoroutine(BoundaryLimit(boundaryRight, 1f, true));
            }
            if (isBoundaryContact && bottomBorder + 15 > rb2D.position.y)
            {
                StartCoroutine(BoundaryLimit(boundaryBottom, 1f, true));
            }
            if (isBoundaryContact && topBorder - 15 < rb2D.position.y)
            {
            StartCoroutine(BoundaryLimit(boundaryTop, 1f, true));
        }
    }

    public IEnumerator BoundaryLimit(Image newImage, float newColorGradiant, bool contact)
    {
        // One flag serves all images: whichever coroutine finishes clears it, which also ends
        // every other running fade at its next loop check.
        continueColorChange = true;
        Color color = newImage.color;

        while (continueColorChange && isBoundaryContact == contact)
        {
            // Each step moves alpha by 0.032 within 0..0.2; from 0, a fade-in reaches 0.2 on its
            // seventh step, since six steps give 0.192.
            color.a += 0.032f * newColorGradiant;
            color.a = Mathf.Clamp(color.a, 0f, 0.2f);
            newImage.color = color;
            if (isBoundaryContact && color.a == 0.2f)
            {
                continueColorChange = false;
                break;
            }
            // With contact false this always ends the loop after one step, so each fade-out lowers
            // alpha once and never yields; repeated by FixedUpdate, it takes 0.2 to 0 in seven
            // physics steps.
            if (isBoundaryContact == false)
            {
                continueColorChange = false;
                break;
            }

            if (color.a == 0 || color.a == 0.2f)
            {
                continueColorChange = false;
                break;
            }
            yield return new WaitForEndOfFrame();
        }       
        // A fade cut short by a change of contact lets the next one start.
        continueColorChange = false;
    }

}
