using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardedVideoScript : MonoBehaviour
{
    /// <summary>
    /// Public so Unity serializes it and shows it in the Inspector.
    /// </summary>
    public GameObject videoButton;

    // Triggered if video is completely viewed
    public event Action RewardedVideoCompleted;

    // triggered when UI should update 
    public event Action UINeedsUpdate;
}
