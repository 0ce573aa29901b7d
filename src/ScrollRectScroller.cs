/*
 * Eases a ScrollRect's vertical position to keep a selected list item in view. UpdatePosition
 * computes the target, and Update interpolates to it over one second along a smoothstep curve.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectScroller : MonoBehaviour {
	public int		scrollItems;
	
	private ScrollRect		scrollRect;
	private RectTransform	rectTrans;
	
	private bool 	moving;
	private float 	movingTimer;
	private float 	oldPos;
	private float 	newPos;

	public int padding;
	public int spacing;

	void Awake(){
		scrollRect = GetComponent<ScrollRect>();
		rectTrans = GetComponent<RectTransform>();
	}

	void Update()
	{
		if (moving)
		{
			movingTimer += Time.deltaTime;
			
			if (movingTimer >= 1.0f)
			{
				movingTimer = 1.0f;
				moving = false;
			}
			
			float tScale = movingTimer*movingTimer*(3.0f-2.0f*movingTimer);
			scrollRect.verticalNormalizedPosition = Mathf.Lerp(oldPos, newPos, tScale);
		}
	}

	public void UpdatePosition(int selection, float height)
	{	
		oldPos = scrollRect.verticalNormalizedPosition;

		moving = true;
		movingTimer = 0.0f;

		// Example: 10 items of height 50 with padding 10 and spacing 5 give 565. In a 300-high
		// window maxScroll is 265, and selection 8 (itemPos 400) gives topScroll 165 and newPos
		// about 0.62. Selections inside the first window give 1, the top.
		float maxScrollHeight = height * scrollItems + 2 * padding + spacing * (scrollItems - 1);
		float windowHeight = rectTrans.sizeDelta.y;

		float itemPos = selection * height;

		// The lower bound of 1 avoids dividing by zero when the content fits in the window.
		float maxScroll = Mathf.Clamp(maxScrollHeight - windowHeight, 1.0f, 5000.0f);
		float topScroll = maxScroll - Mathf.Clamp(itemPos - windowHeight, 0, 5000.0f);

		newPos = Mathf.Clamp(topScroll/maxScroll, 0, 1.0f);		

	}
}
