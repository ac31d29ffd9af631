/*
 * Keeps one direction indicator per enemy around the screen centre, refreshed every frame. Child
 * indicators are instantiated from a prefab until there are as many as there are enemies, and any
 * extra children are deactivated. Each active indicator is rotated toward its enemy, and its arrow
 * is pushed out to the edge of a rectangle sized in Awake. An indicator is hidden when its enemy
 * is close, or ahead and within range, and the character reports that enemy visible. The arrow
 * grows as the enemy gets nearer, and its sprite changes while the enemy is rushing.
 */
using UnityEngine;
using RunForMoney;

public class GameInfoPanelCenter : UIBasePanel {
	private const float VISIBLE_DISTANCE = 10f;
	private const float CLOSE_DISTANCE = 0.5f;

	private float mIndicatorRectWidth;
	private float mIndicatorRectHeight;
	private float mSeparateAngle;

	private void Awake(){
		// Screens more than 1.5 times as tall as they are wide get a taller rectangle, 150 instead
		// of 110.
		if(((float)Screen.height) / Screen.width > 1.5f){
			// Taller screens
			mIndicatorRectWidth = 140;
			mIndicatorRectHeight = 150;
		}else{
			mIndicatorRectWidth = 140;
			mIndicatorRectHeight = 110;
		}
		// mSeparateAngle is the angle between the vertical axis and the rectangle's corner:
		// 140x110 gives about 52°, and 140x150 gives about 43°.
		float diagonalLength = Mathf.Sqrt(Mathf.Pow(mIndicatorRectWidth, 2) + Mathf.Pow(mIndicatorRectHeight, 2));
		float sinTheta = mIndicatorRectWidth / diagonalLength;
		mSeparateAngle = Mathf.Asin(sinTheta) * Mathf.Rad2Deg;
	}

	private void Update(){
		RefreshEnemyIndicators();
	}

	private void RefreshEnemyIndicators(){
		GameObject newIndicator = null;
		Vector3 pos = Vector3.zero;
		// Indicators are only added, never destroyed, so the child count only grows.
		while(transform.childCount < GameManager.Instance.EnemyManager.Enemies.Count){
			newIndicator = Instantiate(Resources.Load("Prefabs/UI/EnemyIndicator")) as GameObject;
			pos = newIndicator.transform.localPosition;
			// The prefab's local position is saved first and restored after reparenting, because
			// changing the parent keeps the world position and alters the local one.
			newIndicator.transform.parent = transform;
			newIndicator.transform.localPosition = pos;
			newIndicator.transform.localScale = Vector3.one;
		}
		Transform childIndicator = null;
		Enemy enemy = null;
		for(int i=0; i<transform.childCount; i++){
			childIndicator = transform.GetChild(i);
			if(i >= GameManager.Instance.EnemyManager.Enemies.Count){
				childIndicator.gameObject.SetActive(false);
				continue;
			}
			childIndicator.gameObject.SetActive(true);
			enemy = GameManager.Instance.EnemyManager.Enemies[i];
			UpdateIndicatorPosition(enemy, childIndicator);
		}
	}

	private void UpdateIndicatorPosition(Enemy enemy, Transform indicator){
		float angle = GameManager.Instance.Character.CalculateAngleWithEnemy(enemy);
		enemy.DistanceToPlayer = Vector3.Distance(GameManager.Instance.Character.transform.localPosition, enemy.transform.localPosition);
		// An enemy within 0.5 units, or within 10 units and no more than 27.5° either side of
		// angle 0 (covering both angle and 360 - angle), hides its indicator only if the
		// character's visibility check also passes.
		if(enemy.DistanceToPlayer <= CLOSE_DISTANCE || (Mathf.Min(angle, 360f - angle) <= 27.5f && enemy.DistanceToPlayer <= VISIBLE_DISTANCE)){
			if(GameManager.Instance.Character.IsEnemyVisible(enemy)){
				indicator.gameObject.SetActive(false);
				return;
			}
		}

		indicator.gameObject.SetActive(true);

		// Update scale
		float scaleValue = Mathf.Lerp(1.2f, 0.5f, Mathf.Min(enemy.DistanceToPlayer, VISIBLE_DISTANCE) / VISIBLE_DISTANCE);
		indicator.GetChild(0).localScale = new Vector3(scaleValue, scaleValue, scaleValue);

		// Update rotation
		Vector3 tmp = indicator.localEulerAngles;
		tmp.z = 360 - angle;
		indicator.localEulerAngles = tmp;

		// Adding 360 and taking the modulo maps negative angles into 0–360, so -30 becomes 330,
		// which gives quarter 4 with angleDiff 60.
		int quarter = (int)(((angle+360) % 360) / 90) + 1;
		float angleDiff = ((angle+360) % 360) % 90;
		float radius = 0f;
		float sinTheta = 0f;
		// radius is the distance from the centre to the rectangle's edge along the angle. In
		// quarters 1 and 3, angleDiff is measured from the vertical, so up to mSeparateAngle the
		// ray hits the top or bottom edge. For example, height 110 and angleDiff 30 give 110 / sin
		// 60 ≈ 127. In quarters 2 and 4, angleDiff is measured from the horizontal, so width and
		// height swap roles.
		if(quarter == 1 || quarter == 3){
			if(angleDiff <= mSeparateAngle){
				sinTheta = Mathf.Sin((90f-angleDiff) * Mathf.Deg2Rad);
				radius = mIndicatorRectHeight / sinTheta;
			}else{
				sinTheta = Mathf.Sin(angleDiff * Mathf.Deg2Rad);
				radius = mIndicatorRectWidth / sinTheta;
			}
		}else{
			if(angleDiff <= 90f-mSeparateAngle){
				sinTheta = Mathf.Sin((90f-angleDiff) * Mathf.Deg2Rad);
				radius = mIndicatorRectWidth / sinTheta;
			}else{
				sinTheta = Mathf.Sin(angleDiff * Mathf.Deg2Rad);
				radius = mIndicatorRectHeight / sinTheta;
			}
		}

		Transform arrow = indicator.GetChild(0);
		Vector3 arrowPos = arrow.localPosition;
		// The arrow moves out along the indicator's rotated y axis, and its own z rotation of
		// angle cancels the parent's 360 - angle.
		arrowPos.y = radius;
		arrow.localPosition = arrowPos;
		tmp = arrow.localEulerAngles;
		tmp.z = angle;
		arrow.localEulerAngles = tmp;

		indicator.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = enemy.IsRushing ? "MIB" : "MIB01";
	}
}
