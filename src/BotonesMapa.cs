/*
 * Pairs a map Button with its ListoGO marker object, serializable so Unity's Inspector can fill
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BotonesMapa
{
    public GameObject ListoGO;
    public Button BotonMapa;
}
