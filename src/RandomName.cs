/*
 * Serializable word lists for prefixes, names and suffixes, plus a character set for serial
 * strings.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class RandomName
{

    public string[] prefixe;
    public string[] nom;
    public string[] suffixe;

    public string serials = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
}
