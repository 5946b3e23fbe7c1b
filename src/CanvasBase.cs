/*
 * Holds references to the scene's UI canvases and the epilogue, and at start hides a fixed list of
 * scene objects by name so that each begins inactive.
 */
using UnityEngine;

public class CanvasBase : MonoBehaviour
{
    /// <summary>
    /// These Inspector references are not used by Start, which finds its objects by name instead,
    /// so a renamed canvas escapes hiding even when its field is assigned.
    /// </summary>
    public Canvas_Popup canvas_Popup;
    public Canvas_EpisodeSelect canvas_EpisodeSelect;
    public Canvas_EpisodeInfo canvas_EpisodeInfo;
    public Canvas_InGameMenu canvas_InGameMenu;
    public Canvas_Arrest canvas_Arrest;
    public Canvas_EvidencePopup canvas_EvidencePopup;
    public Canvas_EvidenceInfoPopup canvas_EvidenceInfoPopup;
    public Canvas_Loading canvas_Loading;
    public Canvas_Option canvas_Option;
    public Canvas_Logo canvas_Logo;
    public Canvas_Login canvas_Login;
    public Canvas_Court canvas_Court;
    public Canvas_Item canvas_Item;
    public Canvas_Guide canvas_Guide;
    public Canvas_UserAgreements canvas_UserAgreements;
    public Canvas_Button canvas_Button;
    public Canvas_HomeBtn canvas_HomeBtn;
    public Canvas_ArrestFail canvas_ArrestFail;
    public Canvas_ArrestCongratulation canvas_ArrestCongratulation;
    public Canvas_ArrestSucess_EP1 canvas_ArrestSucess_EP1;
    public Canvas_ArrestSucess_EP2 canvas_ArrestSucess_EP2;
    public Canvas_ArrestSucess_EP3 canvas_ArrestSucess_EP3;
    public Canvas_LogoStart canvas_logostart;
    public Canvas_PopupCreate canvas_PopupCreate;


    public Epilogue epilogue;

    /// <summary>
    /// Hiding in Start rather than Awake means Awake and OnEnable on these canvases have already
    /// run before they are switched off.
    /// </summary>
    void Start()
    {
        // GameObject.Find only returns active objects, so a missing or already-hidden name is
        // skipped without error. Once hidden, a canvas can no longer be found this way, so code
        // that shows it again needs a reference it already holds. Each name is looked up twice,
        // once to test and once to hide.
        if (GameObject.Find("canvas_Arrest_s") != null) GameObject.Find("canvas_Arrest_s").SetActive(false);
        if (GameObject.Find("canvas_EpisodeInfo_s") != null) GameObject.Find("canvas_EpisodeInfo_s").SetActive(false);
        if (GameObject.Find("canvas_EvidenceInfoPopup") != null) GameObject.Find("canvas_EvidenceInfoPopup").SetActive(false);
        if (GameObject.Find("canvas_EvidencePopup") != null) GameObject.Find("canvas_EvidencePopup").SetActive(false);
        if (GameObject.Find("canvas_main") != null) GameObject.Find("canvas_main").SetActive(false);
        if (GameObject.Find("canvas_Popup_2") != null) GameObject.Find("canvas_Popup_2").SetActive(false);
        if (GameObject.Find("canvas_Arrest_s2_ep1") != null) GameObject.Find("canvas_Arrest_s2_ep1").SetActive(false);
        if (GameObject.Find("canvas_Arrest_s2_ep2") != null) GameObject.Find("canvas_Arrest_s2_ep2").SetActive(false);
        if (GameObject.Find("canvas_Arrest_s2_ep3") != null) GameObject.Find("canvas_Arrest_s2_ep3").SetActive(false);
        if (GameObject.Find("canvas_Arrest_fail") != null) GameObject.Find("canvas_Arrest_fail").SetActive(false);
        if (GameObject.Find("canvas_Arrest_con") != null) GameObject.Find("canvas_Arrest_con").SetActive(false);
        if (GameObject.Find("canvas_Loading") != null) GameObject.Find("canvas_Loading").SetActive(false);
        if (GameObject.Find("canvas_Logo") != null) GameObject.Find("canvas_Logo").SetActive(false);
        if (GameObject.Find("canvas_UserAgreements") != null) GameObject.Find("canvas_UserAgreements").SetActive(false);
        if (GameObject.Find("canvas_UserAgreements_s") != null) GameObject.Find("canvas_UserAgreements_s").SetActive(false);
        if (GameObject.Find("canvas_Login") != null) GameObject.Find("canvas_Login").SetActive(false);
        if (GameObject.Find("canvas_Option") != null) GameObject.Find("canvas_Option").SetActive(false);
        if (GameObject.Find("canvas_Court") != null) GameObject.Find("canvas_Court").SetActive(false);
        if (GameObject.Find("canvas_Item") != null) GameObject.Find("canvas_Item").SetActive(false);
        if (GameObject.Find("canvas_Popup_3") != null) GameObject.Find("canvas_Popup_3").SetActive(false);
        if (GameObject.Find("canvas_Guide") != null) GameObject.Find("canvas_Guide").SetActive(false);
        // The "epilogue" object is hidden by its name, separately from the epilogue field.
        if (GameObject.Find("epilogue") != null) GameObject.Find("epilogue").SetActive(false);

    }
}
