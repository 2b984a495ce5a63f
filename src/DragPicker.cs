/*
 * Drives a three-stage tool step whose stage is read from which of Cotton, PickerWithCotton and
 * PickerWithMedic are active. Dragging onto Cotton swaps in PickerWithCotton. Dragging that onto
 * Bottle locks input and starts a tween chain (ShowCottonWithMedic, MoveToolUp, MoveToolDown,
 * BackToPosition, then OpenDrag) that dips the tool, swaps in PickerWithMedic, drops Bottle off
 * screen and unlocks input. Rubbing over CottonEffect then raises its alpha, and at full alpha the
 * tool slides out and onComplete slides Injection in. A press sets isDrag back to false, so each
 * stage after a lock needs a new press.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPicker : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Cotton, PickerWithCotton, PickerWithMedic, Bottle, Pointer, CottonEffect, StarParticle, Injection;
    /// <summary>
    /// isDrag makes OnMouseDrag return early, and iscollide makes the press and release handlers do
    /// nothing. Both are set while a tween chain runs, so input cannot fight the tweens.
    /// </summary>
    bool isDrag;
    bool iscollide;
    /// <summary>
    /// cottonEffectAlpha is the alpha written to CottonEffect. It builds up across presses because
    /// it is never reset.
    /// </summary>
    float cottonEffectAlpha = 0;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            Cotton.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().enabled = false;

            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", .3f));
            // Pointer is shown only once the tool carries the medic.
            if (PickerWithMedic.activeSelf)
            {
                Pointer.transform.position = new Vector3(-1.8f, -3.05f, 0);
                Pointer.SetActive(true);
            }
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            // The release returns the tool to x 1.5 before it has the medic and to x 0 after. An x
            // of 0 matches where BackToPosition leaves it.
            if (!PickerWithMedic.activeSelf)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", 1.5f, "y", -4.11f, "time", 0.3f));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", 0.0f, "y", -4.11f, "time", 0.3f));
            }

            CottonEffect.GetComponent<AudioSource>().enabled = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            Cotton.GetComponent<Animator>().enabled = false;
            gameObject.GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    public void BackToPosition()
    {
        gameObject.GetComponent<AudioSource>().enabled = false;
        PickerWithMedic.SetActive(true);
        PickerWithCotton.SetActive(false);

        iTween.MoveTo(Bottle, iTween.Hash("y", -9f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.11f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));



    }
    public void OpenDrag()
    {
        iscollide = false;
        // Only iscollide is cleared here. isDrag stays true, so dragging resumes only after the
        // next press resets it.
        gameObject.GetComponent<Animator>().enabled = true;
    }

    public void ShowCottonWithMedic()
    {
        if (!GameManager.Instance.isMute)
            gameObject.GetComponent<AudioSource>().enabled = true;
        // Each hop's tween end names the next hop: down 0.5 here, up 0.2, then down 0.2. The tool
        // ends 0.5 below its start before BackToPosition returns it to (0, -4.11).
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 0.5f, "time", .7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveToolUp"));


    }
    public void MoveToolUp()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y + 0.2f, "time", .7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveToolDown"));


    }
    public void MoveToolDown()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 0.2f, "time", .7f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "BackToPosition"));

    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;
        gameObject.GetComponent<Animator>().enabled = false;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (!PickerWithMedic.activeSelf)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds))
            {

                PickerWithCotton.SetActive(true);
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                Cotton.SetActive(false);

            }
        }

        // This check runs in the same frame as the cotton pickup, so picking up cotton while
        // already touching Bottle starts the chain at once.
        if (!Cotton.activeSelf && PickerWithCotton.activeSelf)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottle.GetComponent<BoxCollider>().bounds))
            {
                isDrag = true;
                iscollide = true;
                iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 1f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(gameObject, iTween.Hash("x", -1f, "y", -1.8f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowCottonWithMedic"));
            }


        }
        if (PickerWithMedic.activeSelf)
        {
            if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
            {
                if (!GameManager.Instance.isMute)
                    CottonEffect.GetComponent<AudioSource>().enabled = true;
                Pointer.SetActive(false);
                // For example, with cottonEffectAlpha at 0, 100 overlapping drag frames of 0.01
                // bring the alpha to 1, and the check below then ends the stage.
                if (CottonEffect.GetComponent<tk2dSprite>().color.a < 1f)
                {


                    cottonEffectAlpha += .01f;
                    CottonEffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, cottonEffectAlpha);
                }
            }
            else
            {
                CottonEffect.GetComponent<AudioSource>().enabled = false;
            }
        }
        // This is tested on every drag frame, whatever the stage. Once it holds, isDrag stops
        // further drag frames, so the slide-out tween starts only once.
        if (CottonEffect.GetComponent<tk2dSprite>().color.a >= 1f)
        {
            CottonEffect.GetComponent<AudioSource>().enabled = false;
            isDrag = true;
            iscollide = true;
            iTween.MoveTo(gameObject, iTween.Hash("x", -7f, "time", .3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }
    }

    void onComplete()
    {
        if (GameManager.Instance.isMute)
            StarParticle.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // x -0.5 is the same resting x that DragInjection's release tween uses.
        iTween.MoveTo(Injection, iTween.Hash("x", -0.5f, "time", 1f, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragPicker>());

    }

}
