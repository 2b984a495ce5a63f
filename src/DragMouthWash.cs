/*
 * Turns dragging the bottle into a scrubbing step with a progress bar. A press plays the sound,
 * grows Chracter to full size, swaps the bottle's mesh for MWAfterPick and starts SprayParticle. A
 * release undoes this and tweens the bottle back to (0, -3.6614). While MWAfterPick's box overlaps
 * MWeffect's, each drag frame fades MWeffect and lengthens the bar's first child. Once the alpha
 * is no longer above 0, onComplete halves Chracter, slides the bottle out and Brush in, and
 * removes this script.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMouthWash : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject SprayParticle, MWeffect, MWAfterPick, Chracter, Brush, StarParticle, Pointer, Pbar;
    int count = 0;
    void OnMouseDown()
    {
        if (!GameManager.Instance.isMute)
            gameObject.GetComponent<AudioSource>().enabled = true;
        Pbar.SetActive(true);
        Pointer.SetActive(true);
        iTween.ScaleTo(Chracter, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.linear));

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
        gameObject.GetComponent<Animator>().enabled = false;
        // The bottle's own mesh is hidden while it is held, and MWAfterPick stands in for it. The
        // box of MWAfterPick is the one tested in OnMouseDrag.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        MWAfterPick.SetActive(true);

        SprayParticle.SetActive(true);


    }
    void OnMouseUp()
    {
        Pointer.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<Animator>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(0.0f, -3.6614f, 0f), .2f);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        MWAfterPick.SetActive(false);

        SprayParticle.SetActive(false);
        gameObject.GetComponent<AudioSource>().enabled = false;
    }

    void OnMouseDrag()
    {

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        if (MWAfterPick.GetComponent<BoxCollider>().bounds.Intersects(MWeffect.GetComponent<BoxCollider>().bounds))
        {
            // The fade and the fill move in step. Starting from alpha 1, 200 overlapping drag
            // frames of 0.005 each bring the alpha to 0 and add 1.0 to the bar child's y scale.
            if (MWeffect.GetComponent<tk2dSprite>().color.a > 0)
            {
                MWeffect.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, MWeffect.GetComponent<tk2dSprite>().color.a - .005f);
                Pointer.SetActive(false);
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, Pbar.transform.GetChild(0).transform.localScale.y + .005f, 1f);
            }
            else
            {
                Pbar.SetActive(false);
                Pointer.SetActive(false);
                // The fill is reset to a y scale of 0 while the bar is hidden.
                Pbar.transform.GetChild(0).transform.localScale = new Vector3(1f, 0f, 1f);
                onComplete();
            }
        }
    }

    void onComplete()
    {
        if (GameManager.Instance.isMute)
            StarParticle.GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.ScaleTo(Chracter, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 1f, "easetype", iTween.EaseType.linear));

        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", .5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Brush, iTween.Hash("x", 0f, "time", .5f, "easetype", iTween.EaseType.linear));

        // Once this script is removed, releasing the mouse no longer runs OnMouseUp, so the slide
        // to x -8 is not replaced by the return tween.
        Destroy(gameObject.GetComponent<DragMouthWash>());
    }
}
