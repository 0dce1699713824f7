/*
 * Drives a held-fire weapon from the left mouse button. A press plays a one-shot sound, starts
 * both particle effects and kicks the camera back. Holding keeps the effects and the looping sound
 * going and pushes the camera back every frame. Releasing stops them and eases the camera back to
 * the local position recorded at Start.
 */
using System.Collections;
using UnityEngine;

public class ScriptDisparo : MonoBehaviour
{
    public ParticleSystem shootEffect; 
    public ParticleSystem shootEffect2; 
    public float recoilAmount = 0.1f; 
    public float recoilSpeed = 5f; 
    public Transform mainCamera; 
    private Vector3 originalCameraPosition; 
    private bool isShooting; 
    public AudioSource shootAudioSourceOne;
    public AudioSource shootAudioSourceLoop;

    void Start()
    {
        originalCameraPosition = mainCamera.localPosition;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            shootEffect.Play(); 
            shootEffect2.Play(); 
            isShooting = true;
            shootAudioSourceOne.Play();
            StartCoroutine(ApplyRecoil()); 
        }

        if (Input.GetMouseButton(0)) 
        {
            if (!shootEffect.isPlaying)
            {
                shootEffect.Play(); 
            }
            if (!shootEffect2.isPlaying)
            {
                shootEffect2.Play(); 
            }
            if (!shootAudioSourceLoop.isPlaying)
            {
                shootAudioSourceLoop.loop = true;
                shootAudioSourceLoop.Play(); 
            }
            // On the press frame this runs together with ApplyRecoil, so the camera moves 0.2
            // units; after that it moves 0.1 each frame the button is held, which is about 6 units
            // a second at 60 fps.
            mainCamera.localPosition -= new Vector3(0f, 0f, recoilAmount); 
        }

        if (Input.GetMouseButtonUp(0)) 
        {
            shootEffect.Stop(); 
            shootEffect2.Stop(); 
            isShooting = false;
            shootAudioSourceLoop.loop = false;
            shootAudioSourceLoop.Stop(); 
            StartCoroutine(ReturnToOriginalPosition()); 
        }
    }

    IEnumerator ReturnToOriginalPosition()
    {
        while (mainCamera.localPosition != originalCameraPosition)
        { 
            // Each frame closes a share of the remaining gap (5 × 0.016 s is about 8%); Vector3's
            // != compares approximately, so the loop ends once the camera is close enough.
            mainCamera.localPosition = Vector3.Lerp(mainCamera.localPosition, originalCameraPosition, Time.deltaTime * recoilSpeed);
            yield return null;
        }
    }

    IEnumerator ApplyRecoil()
    {
        mainCamera.localPosition -= new Vector3(0f, 0f, recoilAmount);
        yield return new WaitForSeconds(0.05f);
    }

    /// <summary>
    /// Stops the sounds and effects so nothing keeps firing if the component is turned off while
    /// the button is held.
    /// </summary>
    void OnDisable()
    {
        shootAudioSourceOne.Stop();
        shootAudioSourceLoop.Stop();
        shootEffect.Stop(); 
        shootEffect2.Stop();
    }
}
