/*
 * Lets the player drag a UI sprite and slides it back home unless it was dropped in the right
 * place. Start records the local position of Sprite[0] as home and finds the scene's
 * LevelSelection. The drag callbacks move Sprite[0] with the pointer and turn off its raycast
 * target while it moves, so the DropZone underneath the pointer, not the sprite, receives the
 * drop. When the drag ends, the raycast target comes back on; if no zone set rightplace, a DOTween
 * moves the sprite home over half a second. Starting a drag also hides LS.Hand.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float speed;
    public GameObject[] Sprite;
    public GameObject[] temp_sprites;
    LevelSelection LS;
    Vector3 homePosition, lastpos;
    bool dragging;
    bool dragend;
    public bool rightplace;
    // Start is called before the first frame update
    void Start()
    {
        rightplace = false;
        homePosition = Sprite[0].transform.localPosition;
        LS = FindObjectOfType<LevelSelection>();
    }

    // Update is called once per frame
    void Update()
    {
        // Between drag events this eases the sprite toward the last pointer position, at a rate
        // scaled by speed and frame time.
        if (dragging == true && Sprite != null)
        {
            Sprite[0].transform.position = Vector2.Lerp(Sprite[0].transform.position, lastpos, Time.deltaTime * speed);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragend = false;
        Sprite[0].transform.position = eventData.position;
        Sprite[0].GetComponent<Image>().raycastTarget = false;
        LS.Hand.SetActive(false);
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;
        dragend = false;
        lastpos = eventData.position;
        Sprite[0].transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragend = true;
        dragging = false;
        Sprite[0].GetComponent<Image>().raycastTarget = true;
      // Unity delivers OnDrop before OnEndDrag, so a DropZone that accepted the sprite has already
      // set rightplace to true by this point and the tween is skipped.
      if (rightplace==false)  Sprite[0].GetComponent<RectTransform>().DOAnchorPos(homePosition,0.5f).SetEase(Ease.Linear);
    }
    public void returntoposition(GameObject obj)
    {
        // A zero duration makes the tween jump straight to home.
        obj.GetComponent<RectTransform>().DOAnchorPos(homePosition, 0f).SetEase(Ease.Linear);
    }
    public void RemovingExtraSprites(GameObject[] gb)
    {
    }
    public void destroy(GameObject gb)
    {
        Destroy(gb);
    }
    public void scaledown(GameObject[] gb)
    {
    }
    public void Bake()
    {
    }

}
