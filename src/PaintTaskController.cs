/*
 * Runs the paint booth. ActivateTask shows the booth and its start button. CarPaintActivate plays
 * the arm animations, turns on the hoses tinted with the picked colour and fades the car toward
 * that colour frame by frame. CarPaintDeactivate stops the arms and hoses, hides the booth and
 * completes the level. The colour arrives through OnSetColor, and every fade step goes to
 * ObjectColor and is saved per vehicle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaintTaskController : MonoBehaviour
{
    public GameObject CarPaintObj, CarPaintButton;
    public Animation[] PaintAnimatedArms;
    public GameObject[] hose;

    [HideInInspector]
    public Color playerColor;

    public ObjectColor m_objectColor;

    /// <summary>
    /// Set true on deactivate so that the fade coroutine stops early.
    /// </summary>
    bool paintComplete;
    public SoundManager sound_manager;

    private void OnEnable()
    {
        // Needs an object tagged SoundManager and an ObjectColor in the scene whenever this is
        // enabled.
        sound_manager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
        m_objectColor = FindObjectOfType<ObjectColor>();
        sound_manager.StopSound(3);
    }
    private void enableEffect()
    {
        for (int i = 0; i < hose.Length; i++)
        {
            hose[i].GetComponent<UnityStandardAssets.Effects.Hose>().isFire = true;
            // Spray colour is taken from playerColor. If OnSetColor has not run before
            // CarPaintActivate, the default clear black is used.
            SetPaintSprayColor(hose[i].GetComponentInChildren<ParticleSystem>());
        }
    }
    public void ActivateTask()
    {
        Debug.Log("WER");
        CarPaintObj.SetActive(true);
        CarPaintButton.SetActive(true);
    }

    public void CarPaintActivate()
    {
        Debug.Log("CarPaintActivate");
        CarPaintButton.SetActive(false);

        for (int i = 0; i < PaintAnimatedArms.Length; i++)
        {
            PaintAnimatedArms[i].enabled = true;
            PaintAnimatedArms[i].Play();
        }

        enableEffect();
        // Reset before the coroutine starts, so that a repeat activation fades again.
        paintComplete = false;
        StartCoroutine(ChangeColor());
    }


    public void CarPaintDeactivate()
    {
        for (int i = 0; i < PaintAnimatedArms.Length; i++)
        {
            PaintAnimatedArms[i].enabled = false;
        }

        for (int i = 0; i < hose.Length; i++)
        {
            hose[i].GetComponent<UnityStandardAssets.Effects.Hose>().isFire = false;
        }

        PaintPaletDEActivate();
        paintComplete = true;
        GameManager.instance.levelComplete();
        sound_manager.StopSound(9);
    }

    // The paint panel's ColorPicker sends the colour the player picked.
    void OnSetColor(Color color)
    {
        playerColor = color;
    }

    public void SetPaintSprayColor(ParticleSystem m_particleAnim)
    {
        ParticleSystem.MainModule main = m_particleAnim.main;
        main.startColor = playerColor;
    }

    IEnumerator ChangeColor()
    {
        // Each frame moves 1.5% of the remaining gap. For example, a channel going from 0 to 1
        // reads 0.015, then about 0.030. The loop ends on equality or on deactivation.
        while (m_objectColor.m_material.color != playerColor && !paintComplete)
        {
            SetPlayerColor(Color.Lerp(m_objectColor.m_material.color, playerColor, 0.015f));
            yield return 0;
        }
        // Snaps to the exact target even when the fade was cut short by CarPaintDeactivate.
        SetPlayerColor(playerColor);
        Debug.Log("color changed");
    }

    public void PaintPaletDEActivate()
    {
        CarPaintObj.SetActive(false);
    }

    public void SetPlayerColor(Color m_Color)
    {


        // ObjectColor.OnSetColor also writes its hash string, so during a fade PlayerPrefs is
        // written every frame.
        m_objectColor.OnSetColor(m_Color);
        PlayerPrefs.SetFloat("RColor" + VehicleSelection.currentVehicle, m_Color.r);
        PlayerPrefs.SetFloat("GColor" + VehicleSelection.currentVehicle, m_Color.g);
        PlayerPrefs.SetFloat("BColor" + VehicleSelection.currentVehicle, m_Color.b);


    }
}
