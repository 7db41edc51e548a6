/*
 * Serializable record of a user's progress: identity and mode strings, remaining-test and star
 * counts, and one bool per test or subtest. CF through VD use the same names as the flags that
 * SeleccionActividadesScript reads from ManagerRespuestas.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]

public class UserSavedData
{
    public string userSavedUser;
    public string codigo;
    public string ModoTest;
    public int PruebasFaltantes;
    public int Estrellas;

    public bool CF;
    public bool CO;
    public bool CLT;
    public bool CLF;
    public bool LP;
    public bool RG;
    public bool FL;
    public bool CL;
    public bool VD;

    public bool LecturaPseudoP;
    public bool SegmentSilabica;
    public bool SilabaInicia;
    public bool SilabaFinal;
    public bool SonidoInicial;
    public bool SonidoFinal;
    public bool SintesisFonemica;
    public bool VelDenObjetos;
    public bool VelDenColores;
    public bool VelDenNumeros;

}
