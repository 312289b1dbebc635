/*
 * Off-screen indicator that places a GUITexture icon on the screen edge in the target's direction
 * and tints it by the target's distance from the Player-tagged object. The object that spawns it
 * calls SetTarget to supply the target and the icon texture. Update then calls SetRef each frame
 * to reposition and recolour the icon. Once the target is destroyed, the icon destroys itself, or
 * its parent if it has one. The icon is hidden when the target is on screen, when the target is
 * farther than detectDist[2], or when there is no player.
 */
using UnityEngine;

/// <summary>
/// 给显示怪物方向用，显示在玩家patrol控制杆四周。
/// </summary>
public class ShowIcon : MonoBehaviour {
	
	/// <summary>
	/// 指向怪物.
	/// </summary>
	public GameObject target;
	
	/// <summary>
	/// 怪物距离控制杆的距离，如果在[0]以内，颜色变化为detectColor[0]，距离为[0]-[1]之间颜色变化为detectColor[1]，距离在[1]-[2]之间颜色变化为detectColor[2]。
	/// </summary>
	public float[] detectDist;
	
	/// <summary>
	/// 图标的颜色在不同距离中的的变化.
	/// </summary>
	public Color[] detectColor;
	
	/// <summary>
	/// 视口 point.
	/// </summary>
	private Vector3 viewportPoint;
	
	/// <summary>
	/// GUITexture 引用..
	/// </summary>
	private GUITexture icon;
	
	/// <summary>
	/// 玩家引用.
	/// </summary>
	private GameObject player;
	
	/// <summary>
	/// 初始化标志位.
	/// </summary>
	private bool inited = false;
	
	/// <summary>
	/// X最小.
	/// </summary>
	private static float xMin = -0.005f;
	
	/// <summary>
	/// Y最小.
	/// </summary>
	private static float yMin = -0.01f;
	
	/// <summary>
	/// X最大.
	/// </summary>
	private static float xMax = 0.95f;
	
	/// <summary>
	/// Y最大.
	/// </summary>
	private static float yMax = 0.915f;
	
	/// <summary>
	/// Cached in Awake, which runs before Start, so SetTarget can set the texture right after the
	/// object is created.
	/// </summary>
	void Awake () {
		icon = gameObject.guiTexture;
	}
	
	/// <summary>
	/// 初始化.
	/// </summary>
	void Start () {
		GetPlayer();
		SetRef();
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	void Update () {
		// The player is looked up again whenever the reference is missing, for example before one
		// exists or after it is destroyed.
		if(!player){
			GetPlayer();
		}
		if(target){
			//每帧检测距离，并显示不同颜色
			if(detectColor.Length >= 3 && detectDist.Length >= 3){
				SetRef();
			}
		}else if(inited){
			//当没有怪时，图标消失。
			if (transform.parent) {
				// Reached only after SetTarget has set inited, so an icon whose target was never
				// assigned is not removed here.
				Destroy(transform.parent.gameObject);
			}
			else {
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// 设置信息.
	/// </summary>
	public void SetRef() {
		if (icon && target) {
			Vector3 view = Camera.main.WorldToViewportPoint(target.transform.position);
			// Nothing is recomputed while the target's viewport point is unchanged, so distance
			// and colour refresh only when that point moves.
			if (viewportPoint != view) {
				//如果方向不变则不刷新
				viewportPoint = view;
				//显示
				if(player){
					// Squared distance is compared against squared thresholds, which avoids a
					// square root. With detectDist[2] = 20, the target is considered while its
					// squared distance is at most 400.
					float distance = Vector3.SqrMagnitude(player.transform.position - target.transform.position);
					if(distance <= detectDist[2] * detectDist[2])
					{
						//最大距离内显示方向
						if(viewportPoint.x > 0f && viewportPoint.x < 1f
							&& viewportPoint.y > 0f && viewportPoint.y < 1f)
						{
							//当怪物在视野中时，不显示
							icon.enabled = false;
						}
						else
						{
							// Maps the viewport point onto the screen edge. An x below 0 pins to
							// xMin and an x above 1 pins to xMax. Between them x scales linearly,
							// so x = 0.5 gives -0.005 + 0.5 × 0.955 = 0.4725. A y below the screen
							// pins to 0 rather than yMin.
							float xOffset = 0;
							float yOffset = 0;
							if(viewportPoint.x < 0f){
								xOffset = xMin;
							}else if(viewportPoint.x > 1f){
								xOffset = xMax;
							}else{
								xOffset = xMin + viewportPoint.x * (xMax - xMin);
							}
							
							if(viewportPoint.y < 0f){
								yOffset = 0f;
							}else if(viewportPoint.y > 1f){
								yOffset = yMax;
							}else{
								yOffset = yMin + viewportPoint.y * (yMax - yMin);
							}
							icon.transform.position = new Vector3(xOffset, yOffset, icon.transform.position.z);
							//修改颜色
							if (detectColor.Length > 0) {
								// With detectDist = {5, 10, 20}, a distance of 7 gives 49, which
								// is above 25 and within 100, so detectColor[1] is used.
								if (distance <= detectDist[0] * detectDist[0]) {
									icon.color = detectColor[0];
								} else if (distance > detectDist[0] * detectDist[0] && distance <= detectDist[1] * detectDist[1]) {
									icon.color = detectColor[1];
								} else {
									icon.color = detectColor[2];
								}
							}
							icon.enabled = true;
						}
					}
					else
					{
						//怪物太远，不显示任何东西
						icon.enabled = false;
					}	
				}else{
					icon.enabled = false;
				}
				
		    }
		}
	}
	
	/// <summary>
	/// 获取玩家.
	/// </summary>
	private void GetPlayer()
	{
		// Null when no object carries the Player tag, which keeps the icon hidden in SetRef.
		player = GameObject.FindWithTag("Player");
	}
	
	public void SetTarget(GameObject newTarget, Texture newIcon){
		target = newTarget;
		// Setting inited lets Update remove the icon once this target is gone.
		icon.texture = newIcon;
		inited = true;
	}
}
