/*
 * Gives an enemy an on-screen health slider. Start loads the bar prefab from Resources if none is
 * assigned, creates it under the object named Canvas, and sets its range from 0 to the
 * EnemyV2Script hp. Every frame, HealthBar moves it to the screen point just above the enemy and
 * copies currentHp into it.
 */
using UnityEngine;

public class HealthFollowMonster : MonoBehaviour
{
    public GameObject healthBar;
    public GameObject canvas;

    public GameObject instance;

    public float healthBarCorrection;

    public Vector3 monsterPosition;
    public Vector3 barPosition;


    public virtual void Start()
    {
        canvas = GameObject.Find("Canvas");
        if (!healthBar)
        {
            healthBar = Resources.Load<GameObject>("Prefabs/HealthBar");
        }

        instance = Instantiate(healthBar);
        // Passing false keeps the prefab's local values instead of preserving its world position
        // under the new parent.
        instance.transform.SetParent(canvas.transform, false);
        monsterPosition = new Vector3(transform.position.x, transform.position.y + healthBarCorrection, transform.position.z);
        instance.GetComponent<UnityEngine.UI.Slider>().minValue = 0;
        instance.GetComponent<UnityEngine.UI.Slider>().maxValue = GetComponent<EnemyV2Script>().hp;
        instance.GetComponent<UnityEngine.UI.Slider>().value = GetComponent<EnemyV2Script>().currentHp;
        // The world point, raised by healthBarCorrection, is converted to screen pixels for the UI
        // element.
        instance.transform.position = Camera.main.WorldToScreenPoint(monsterPosition);
    }

    public void HealthBar()
    {
        monsterPosition = new Vector3(transform.position.x, transform.position.y + healthBarCorrection, transform.position.z);
        instance.transform.position = Camera.main.WorldToScreenPoint(monsterPosition);
        instance.GetComponent<UnityEngine.UI.Slider>().value = GetComponent<EnemyV2Script>().currentHp;

    }




    void Update()
    {
        HealthBar();
    }
}
