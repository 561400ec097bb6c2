/*
 * On Awake, enables the Chinese manager object when the system language is Chinese and the English
 * one for any other language.
 */
using UnityEngine;

public class Language : MonoBehaviour {

    public GameObject managerCN;
    public GameObject managerEN;
	void Awake () {
        if (Application.systemLanguage.ToString() == "Chinese")
            managerCN.active = true;
        else
            managerEN.active = true;
	}
}
