/*
 * Moves a background horizontally at the player's current horizontal speed. When looping, its
 * rendered children act as tiles that are scaled to cover the view area and laid out side by side.
 * Once the leftmost tile leaves the BackCamera view, it jumps to the right end. Both methods rely
 * on backgroundPart's list order being the left-to-right tile order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScrollingScript : MonoBehaviour {
  public Vector2 speed = new Vector2(10, 10);

  public Vector2 direction = new Vector2(0, 1);
  public bool isLinkedToCamera = false;
  public bool isLooping = false;
  private List<Transform> backgroundPart;

  public  virtual   void Start() {
    if(isLooping) {
      backgroundPart = new List<Transform>();

      for(int i = 0; i < transform.childCount; i++) {
        Transform child = transform.GetChild(i);

        if(child.GetComponent<Renderer>() != null) {
          backgroundPart.Add(child);
        }

      }

      // Sorting by x makes index 0 the leftmost tile.
      backgroundPart = backgroundPart.OrderBy(
        t => t.position.x
      ).ToList();
      MSprite cmp = backgroundPart[0].GetComponent<MSprite>();
      cmp.scaleY = cmp.scaleX = 1;
      // The larger of the two ratios makes the tile cover the whole view; for example, a 10x10
      // sprite in a 20x10 view gets scale 2.
      cmp.scaleY = cmp.scaleX = Mathf.Max(MApplication.instance.worldViewArea.width / cmp.width, MApplication.instance.worldViewArea.height / cmp.height);
      cmp.x = MApplication.instance.worldViewArea.x + MApplication.instance.worldViewArea.width * 0.5f;
      cmp.y = MApplication.instance.worldViewArea.y + MApplication.instance.worldViewArea.height * 0.5f;
      cmp.alpha = 1;

      for(int i = 0; i < backgroundPart.Count; i++) {
        MSprite c = backgroundPart[i].GetComponent<MSprite>();
        float s = backgroundPart[0].GetComponent<MSprite>().scaleX;
        backgroundPart[i].GetComponent<MSprite>().scaleY = s;
        c.scaleX = s;
      }

      for(int i = 0; i < backgroundPart.Count - 1; i++) {
        Transform tmpTransform = backgroundPart[i];
        Vector3 tmpPos = tmpTransform.transform.position;
        Vector3 bounds = tmpTransform.GetComponent<Renderer>().bounds.max - tmpTransform.GetComponent<Renderer>().bounds.min;

        // Each tile starts at the previous tile's x plus that tile's rendered width, keeping the
        // first tile's depth.
        backgroundPart[i + 1].position = new Vector3(
          tmpPos.x + bounds.x,

          tmpTransform.position.y,
          backgroundPart[0].position.z);
      }
    }
  }

  public  virtual   void Update() {
    // Speed is the absolute horizontal velocity of the object tagged Player, so scrolling follows
    // its pace whichever way it moves; y speed is always 0.
    speed = new Vector2(Mathf.Abs(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.x) * 1f, 0);
    
    Vector3 movement = new Vector3(
      speed.x * direction.x,
      speed.y * direction.y,
      0);

    movement *= Time.deltaTime;
    transform.Translate(movement);

    if(isLinkedToCamera) {
      
      GameObject.Find("BackCamera").GetComponent<Camera>().transform.Translate(movement);
    }

    if(isLooping) {
      Transform firstPart = backgroundPart.FirstOrDefault();

      if(firstPart != null) {
        if(! firstPart.GetComponent<Renderer>().IsVisibleFrom(GameObject.Find("BackCamera").GetComponent<Camera>())) {
          Transform lastPart = backgroundPart.LastOrDefault();
          Vector3 tmpPos = lastPart.transform.position;
          Vector3 bounds = lastPart.GetComponent<Renderer>().bounds.max - lastPart.GetComponent<Renderer>().bounds.min;

          // The first tile is placed just right of the last one using the last tile's rendered
          // width, with its depth taken from the second tile.
          firstPart.position = new Vector3(
            tmpPos.x + bounds.x,
            firstPart.position.y,
            backgroundPart[1].position.z);

          // Moving the tile to the end of the list keeps index 0 as the leftmost tile for the next
          // visibility check.
          backgroundPart.Remove(firstPart);
          backgroundPart.Add(firstPart);

        }
      }
    }
  }
}
