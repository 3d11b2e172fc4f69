/*
 * Sound for the whole run: a music source and an effects source, with the clips from the
 * inspector lists. OpenMusic switches the music; OnButton, OnFxSound, OpenEnemyHit, OpenEnemyDie
 * and OpenPlayerAttack play effects. The volumes start from the saved volumnMusic and volumnFX,
 * and the two setters change a volume and save it.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;
    public AudioSource music;
    public AudioSource fx;
    public AudioClip[] listMusic;
    public AudioClip[] listButton;
    public AudioClip[] listFx;
    public AudioClip[] listPlayerAttack;
    public AudioClip enemyHit;
    public AudioClip enemyDie;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        music.volume = PlayerPrefs.GetFloat("volumnMusic");
        fx.volume = PlayerPrefs.GetFloat("volumnFX");
    }

    public void OpenMusic(int index)
    {
        music.clip = listMusic[index];
        music.loop = true;
        music.Play();
    }

    public void OnButton(int index = 0)
    {
        fx.PlayOneShot(listButton[index], fx.volume);
    }

    public void OnFxSound(int index)
    {
        fx.PlayOneShot(listFx[index], fx.volume);
    }

    public void OpenEnemyHit()
    {
        fx.PlayOneShot(enemyHit, fx.volume);
    }

    public void OpenEnemyDie()
    {
        fx.PlayOneShot(enemyDie, fx.volume);
    }

    public void OpenPlayerAttack(int index)
    {
        fx.PlayOneShot(listPlayerAttack[index], fx.volume);
    }

    public void ChangeVolumnMusic(float value)
    {
        music.volume = value;
        PlayerPrefs.SetFloat("volumnMusic", value);
    }

    public void ChangeVolumnFX(float value)
    {
        fx.volume = value;
        PlayerPrefs.SetFloat("volumnFX", value);
    }
}
