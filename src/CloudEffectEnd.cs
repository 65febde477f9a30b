/*
 * Makes the attached particle system play once and, when it stops, tells the scene manager that
 * the cloud effect has ended.
 */
using UnityEngine;
using GameScene;

public class CloudEffectEnd : MonoBehaviour
{
    private void Start()
    {
        var main = GetComponent<ParticleSystem>().main;
        main.loop = false;
        main.stopAction = ParticleSystemStopAction.Callback;
    }

    public void OnParticleSystemStopped()
    {
        SceneManager.Instance.OnCloundEffectEnd();
    }
}
