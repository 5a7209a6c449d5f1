using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerControllers : MonoBehaviour {
    public Canvas canvas;
    public SpriteRenderer playerSprite;
    public Rigidbody2D playerRigidbody2D;
    private Vector2 deltaPosition;
    private bool wasMouseDown;
    [HideInInspector]
    public Vector2 targetPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void FixedUpdate()
    {
        // Input is read in FixedUpdate, where GetKeyDown misses a press made in a frame without a
        // physics step, so a press is the first step that finds the button held.
        if (Input.GetKey(KeyCode.Mouse0) && !wasMouseDown)
        {
            // Record the offset between the body and the finger at press time, so dragging keeps
            // that gap instead of snapping the body to the finger.
            deltaPosition = (Vector2)transform.localPosition - GetMousePosition();
        }
        wasMouseDown = Input.GetKey(KeyCode.Mouse0);

        if (Input.GetKey(KeyCode.Mouse0))
        {
            // The offset is in canvas-local space, so the parent's world position is added to get
            // a target for MovePosition.
            targetPosition = GetMousePosition() + deltaPosition + (Vector2)transform.parent.position;
            PlayerMove();
        }
    }

    void PlayerMove()
    {
        playerRigidbody2D.MovePosition(targetPosition);
    }

    /// <summary>
    ///  (0,0) 在宽高的 -0.5 *（宽 || 高）
    /// </summary>
    /// <returns></returns>
    Vector2 GetMousePosition()
    {
        // This value is only a placeholder, because the out parameter always overwrites it.
        Vector2 mousePos = Vector2.one ; 
        // 需要Canvas 约束
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition,null, out mousePos);

        Debug.LogError(" mouse : " + mousePos + " mouse 2 : " + Input.mousePosition +  " canvas : " + canvas.transform.position);
        return mousePos;
    }

    public void ShowPlayer()
    {
        gameObject.SetActive(true);
        StartCoroutine(ShowPlayerIe());
    }

    /// <summary>
    /// Fades alpha from 0 at 1.5 per second, so it reaches full opacity after about 0.67 s of
    /// wall-clock time, whatever Time.timeScale is.
    /// </summary>
    IEnumerator ShowPlayerIe()
    {
        Color newColor = new Color(playerSprite.color.r ,playerSprite.color.g ,playerSprite.color.b,0);

        System.DateTime startTime = System.DateTime.Now;
        for (; ; )
        {
            newColor.a = (float)(System.DateTime.Now - startTime).TotalSeconds * 1.5f;
            playerSprite.color = newColor;
            if(playerSprite.color.a >= 1)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        
    }

    /// <summary>
    /// Layer 10 is the enemy layer; at present nothing happens on that collision.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll)
    {
        // 10 Enemy 组
        if (coll.gameObject.layer == 10)
        {
            
        }
    }
}
