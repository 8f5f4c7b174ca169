/*
 * Handles menu callbacks: Start stores itself as Instance, caches BoardManager.Instance and loads
 * the saved "volume" into the slider. The other methods set BoardManager mode flags, save the
 * volume, quit, or turn the camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UserInterface : MonoBehaviour
{
    private BoardManager bm;
    public AudioSource soundPlayer;
    public Slider slider;
    public static UserInterface Instance { get; set; }

    public void Start()
    {
        Instance = this;
        bm = BoardManager.Instance;

        // This is skipped if either reference is unassigned; when no volume is saved yet, the
        // source's current volume is stored instead.
        if (slider != null && soundPlayer != null)
        {
            if (PlayerPrefs.HasKey("volume"))
            {
                slider.value = PlayerPrefs.GetFloat("volume");
            }
            else
            {
                PlayerPrefs.SetFloat("volume", soundPlayer.volume);
            }
        }
    }

    public void SoundVolume()
    {
        soundPlayer.volume = slider.value;
        PlayerPrefs.SetFloat("volume", soundPlayer.volume);
    }

    public void Pause()
    {
        bm.IsPaused = !bm.IsPaused;
    }

    public void HotSeat()
    {
        bm.IsHotSeat = true;
    }

    public void SinglePlayer()
    {
        bm.IsSinglePlayer = true;
    }

    public void Online()
    {
        bm.BothPlayerOnline = true;
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void ResetCamera()
    {
        // The camera faces white in single player, on white's hot-seat turn, or online on the
        // white team; otherwise it faces black.
        if (!(bm.IsSinglePlayer || bm.IsHotSeat && bm.IsWhiteTurn || bm.BothPlayerOnline && PhotonNetwork.player.GetTeam() == PunTeams.Team.white))
            MainCamera.Instance.CameraBlack();
        else
            MainCamera.Instance.CameraWhite();
    }

    public void InitGUITest(Slider slider, AudioSource audio)
    {
        this.slider = slider;
        this.soundPlayer = audio;
    }
}
