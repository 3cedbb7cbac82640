/*
 * Builds a name from a random prefix, the given name, a random suffix and a serial of random picks
 * from rn, separated by spaces.
 */
using UnityEngine;

public class NameGenerator : MonoBehaviour
{

    public RandomName rn;


    public virtual string CreateName(string name, int serialLength)
    {
        return prefix() + " " + name + " " + suffix() + " " + serial(serialLength);
    }

    public virtual string serial(int longueur)
    {
        string s = "";

        // Each of the longueur picks is independent; a length of 0 gives an empty serial.
        for (int i = 0; i < longueur; i++)
        {
            s = s + rn.serials[Random.Range(0, rn.serials.Length)].ToString();
        }
        return s;
    }

    private string suffix()
    {
        return rn.suffixe[Random.Range(0, rn.suffixe.Length)];
    }

    public virtual string nom()
    {
        return rn.nom[Random.Range(0, rn.nom.Length)];
    }

    public virtual string prefix()
    {
        return rn.prefixe[Random.Range(0, rn.prefixe.Length)];
    }
}
