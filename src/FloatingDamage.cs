using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the animator and text of a short-lived popup. The object destroys itself one second after
/// it is enabled.
/// </summary>
public class FloatingDamage : MonoBehaviour
{

	//Essential component
	public Animator animator;
	/// <summary>
	/// Static, so it is shared by every popup: SetText writes to the text component of the most
	/// recently enabled popup.
	/// </summary>
	public static TMP_Text damageText;
	public static Color color;
	
	//Init
	float myTime = 0f;

	//Take texts components and destroy it after 1s
	void OnEnable(){
		animator = GetComponent<Animator>();
		damageText = GetComponent<TMP_Text>();

		if (damageText == null)
		{
			damageText = GetComponentInChildren<TMP_Text>();
		}
		
		Destroy(gameObject, 1f);
	}

	//Pour rendre plus propre les update sur le texte !
	public void SetText(string newText,Color newColor){
		damageText.text = newText;
		damageText.color = newColor;
	}
	
	
}
