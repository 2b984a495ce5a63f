/*
 * Clears pimples one at a time with a draggable tool. Each drag frame tests pimpleCollider against
 * every still-active child of pimples. The first hit locks input, snaps the tool onto that pimple,
 * hides the Pointers child with the same index and starts OpenDrag. Two seconds later OpenDrag
 * hides the pimple, returns the tool to (-0.7, -3.41) and allows presses again. When the count
 * reaches 5, onComplete slides NextButton in, sends the tool off and removes this script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPimpleRemover : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject pimples, pimpleCollider, Chracter, NextButton, Pointers;
    int count = 0;
    bool isDrag, iscollide;
    void OnMouseDown()
    {
        if (!iscollide)
        {
            Pointers.SetActive(true);
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
            // The ScaleTo component is turned off while the tool is held, and the scale is fixed
            // at 1.2. OnMouseUp and OpenDrag turn it back on.
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(gameObject, new Vector3(-0.7f, -3.41f, 0f), .2f);

            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        for (int i = 0; i < pimples.transform.childCount; i++)
        {
            if (pimples.transform.GetChild(i).gameObject.activeSelf)
                if (pimpleCollider.GetComponent<BoxCollider>().bounds.Intersects(pimples.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    if (!GameManager.Instance.isMute)
                        gameObject.GetComponent<AudioSource>().enabled = true;
                    // The children of Pointers must be in the same order as the children of
                    // pimples, because the same index i is used for both.
                    Pointers.transform.GetChild(i).gameObject.SetActive(false);
                    isDrag = true;
                    iscollide = true;
                    gameObject.GetComponent<Animator>().enabled = true;

                    iTween.MoveTo(gameObject, pimples.transform.GetChild(i).transform.position, .2f);
                    count++;
                    // The coroutine is started by name, with the hit pimple passed as its
                    // argument.
                    StartCoroutine("OpenDrag", pimples.transform.GetChild(i).gameObject);
                    // One pimple per drag, so count rises once for each cleared pimple.
                    break;
                }
        }


    }
    IEnumerator OpenDrag(GameObject Pimple)
    {
        // During the wait, iscollide blocks a new press, so isDrag cannot be reset and the same
        // pimple cannot be counted twice. The pimple is hidden, and so skipped by the loop, only
        // after the wait.
        yield return new WaitForSeconds(2);
        gameObject.GetComponent<AudioSource>().enabled = false;
        Pimple.SetActive(false);
        gameObject.GetComponent<Animator>().enabled = false;
        gameObject.GetComponent<ScaleTo>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(-0.7f, -3.41f, 0f), .2f);
        iscollide = false;
        // Completion runs only when count is exactly 5 at the end of a wait.
        if (count == 5)
            onComplete();
    }
    void onComplete()
    {
        iTween.MoveTo(NextButton, iTween.Hash("x", 2.64f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", .5f, "easetype", iTween.EaseType.linear));
        Destroy(gameObject.GetComponent<DragPimpleRemover>());
    }
}
