/*
 * Runs the injection step as a chain of mouse handlers and iTween callbacks. The player drags the
 * syringe until InjectionCollider overlaps Pointer, which locks input and tweens the syringe to
 * (-1.16, -3.22); the end of that tween calls injectPatient. injectPatient pushes Pullar, empties
 * Filler and starts the CottonEffect fade in Update. Filler's tween end calls MoveOut, and
 * MoveOut's slide to x -8 calls onComplete, which shows the balloons, stars and NextButton and
 * removes the script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour
{

    Vector3 screenPoint;
    Vector3 offset;
    public GameObject InjectionCollider, Pullar, Filler, Pointer, SadFace, CottonEffect, Baloons, StarParticle, NextButton;

    /// <summary>
    /// Once the syringe hits, isDrag stops further drag frames and iscollide stops the press and
    /// release handlers. Neither is cleared afterwards, so a release cannot tween the syringe back
    /// in the middle of the injection.
    /// </summary>
    bool isDrag, isFill, iscollide, isFadeOut;
    Vector3 restScale;
    void OnMouseDown()
    {
        if (!iscollide)
        {

            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            gameObject.GetComponent<Animator>().enabled = false;
            // Shrinks the syringe while it is held and tilts it towards the arm. OnMouseUp
            // restores the rest scale and the rest angle of 270.
            restScale = gameObject.transform.localScale;
            gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0);
            Pointer.transform.position = new Vector3(-1.8f, -3.05f, 0);
            iTween.RotateTo(gameObject, iTween.Hash("z", 245f, "time", 0.3f));
            Pointer.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            Pointer.SetActive(false);
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.transform.localScale = restScale;
            iTween.RotateTo(gameObject, iTween.Hash("z", 270f, "time", 0.3f));
            iTween.MoveTo(gameObject, iTween.Hash("x", -0.5f, "y", -4.14f, "time", 0.3f));
        }

    }

    public void injectPatient()
    {
        isFadeOut = true;
        if (!GameManager.Instance.isMute)
            gameObject.GetComponent<AudioSource>().enabled = true;
        isFill = true;
        SadFace.SetActive(true);
        // The plunger moves relative to where it is now, for example from (0, 0) to (-0.53, 0.25),
        // over the same 2 seconds in which Filler's y scale drops to 0.
        iTween.MoveTo(Pullar, iTween.Hash("x", Pullar.transform.position.x - 0.53f, "y", Pullar.transform.position.y + 0.25f, "time", 2f, "easetype", iTween.EaseType.linear));
        // When the 2 second tween ends, iTween calls MoveOut by name on this object.
        iTween.ScaleTo(Filler, iTween.Hash("y", 0f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));

    }
    public void MoveOut()
    {
        SadFace.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;
        gameObject.GetComponent<Animator>().enabled = false;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            iscollide = true;
            isDrag = true;
            Pointer.SetActive(false);

            iTween.RotateTo(gameObject, iTween.Hash("z", 245f, "time", 1f, "easetype", iTween.EaseType.linear));
            // The end of this tween calls injectPatient. Because the flags are already set,
            // further drags and releases cannot disturb it.
            iTween.MoveTo(gameObject, iTween.Hash("x", -1.16f, "y", -3.22f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "injectPatient"));
        }
    }
    void Update()
    {
        if (isFadeOut)
        {
            // Alpha drops by 0.005 each frame, so the fade speed follows the frame rate. Starting
            // from 1, it would take 200 frames to reach 0. onComplete stops the fade and hides the
            // sprite about 3 seconds after injectPatient begins.
            CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, CottonEffect.GetComponent<tk2dSprite>().color.a - .005f);

        }
    }
    void onComplete()
    {
        isFadeOut = false;
        CottonEffect.SetActive(false);
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.64f, "time", 1f, "easetype", iTween.EaseType.linear));
        StarParticle.SetActive(false);
        if (GameManager.Instance.isMute)
        {
            StarParticle.GetComponent<AudioSource>().enabled = false;
            Baloons.GetComponent<AudioSource>().enabled = false;
        }
        StarParticle.SetActive(true);
        Baloons.SetActive(true);
        // Removing the script also stops Update, so the fade cannot resume.
        Destroy(gameObject.GetComponent<DragInjection>());

    }
}
