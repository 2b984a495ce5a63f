/*
 * Lets the player drag a cap until its box meets Pointer's box. A press records the grab offset,
 * shows Pointer at a fixed spot and stops the idle Animator. Each drag frame moves the cap and
 * tests the overlap, and a release tweens it back to (0, -4.2). On overlap the cap is hidden, the
 * character picked by GameManager's ChracterId is swapped for its capped version, and onComplete
 * plays the stars, slides Picker in and removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragCap : MonoBehaviour
{


    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Pointer, CapAfterPick1, CapAfterPick2, Chracter1, Chracter2, Picker, StarParticle;

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // offset keeps the grabbed point under the cursor, so the cap does not jump to centre on
        // it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        Pointer.SetActive(true);
        Pointer.transform.position = new Vector3(0, 2.8f, 0);
        gameObject.GetComponent<Animator>().enabled = false;
    }
    void OnMouseUp()
    {

        iTween.MoveTo(gameObject, new Vector3(0.0f, -4.2f, 0f), .2f);
        gameObject.GetComponent<Animator>().enabled = true;
        Pointer.SetActive(false);
    }

    void OnMouseDrag()
    {

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            gameObject.SetActive(false);
            if (GameManager.Instance.ChracterId == 1)
            {
                CapAfterPick1.SetActive(true);
                Chracter1.SetActive(false);
            }
            else
            {
                Chracter2.SetActive(false);
                CapAfterPick2.SetActive(true);
            }

            Pointer.SetActive(false);
            onComplete();
        }
    }

    void onComplete()
    {
        if (GameManager.Instance.isMute)
            StarParticle.GetComponent<AudioSource>().enabled = false;
        // Turning it off and then on restarts the star effect even if it was already active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        Picker.SetActive(true);
        iTween.MoveTo(Picker, iTween.Hash("x", 1.36f, "time", 1f, "easetype", iTween.EaseType.linear));
        // Only this script is removed, not the cap object, so later mouse events on it do nothing.
        Destroy(gameObject.GetComponent<DragCap>());

    }

}
