/*
 * Inspector-editable tutorial steps: each Tutorial holds a completion flag, an interaction type,
 * an optional target button and its text, while TutorialData keeps one list of all steps plus
 * grouped lists, reachable through a static instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Tutorial {
    public bool completed;
    public enum TutorialType {
        Simple,
        Button,
        Drag
    };
    public TutorialType type;
    public GameObject button;
    [TextArea(0, 10)]
    public string description = "";
    public string helper = "";
}

[System.Serializable]
public class TutorialData : MonoBehaviour
{
    public static TutorialData instance;
    public List<Tutorial> allTutorials;

    // Index data in grouped tutorial
    public List<Tutorial> increaseCapacityTutorial;
    public List<Tutorial> buildFirstProductionTutorial;
    public List<Tutorial> buildFirstIndustryTutorial;

    void Awake() {
        if(instance == null) {
            instance = this;
        }
    }
}
