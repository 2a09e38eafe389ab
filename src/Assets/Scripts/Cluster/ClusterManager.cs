/*
 * Shows five clusters (ids 1 to 5) as a carousel: one in the centre and up to two neighbours on
 * each side. Each slot gets clusterMaterials[id-1] when the cluster is the required one or is
 * opened, and clusterUnknown otherwise. After the fade, the scene goes back to the last game scene
 * if the full version, a purchase, or an already opened required cluster allows it. Otherwise it
 * asks spController for unlock status. Purchase, restore and earn success all end in ReturnToGame.
 * ClusterSlide drives swipes through IsAllowLeftSlide, IsAllowRightSlide, ClickLeft and
 * ClickRight.
 */
using UnityEngine;

public class ClusterManager : MonoBehaviour {
	
	public GameObject btn_left;
	public GameObject btn_right;
	public GameObject btn_earn;
	public GameObject emptyLeft;
	public GameObject emptyRight;
	
	public MeshRenderer clusterLeft;
	public MeshRenderer clusterLeftLeft;
	public MeshRenderer clusterCenter;
	public MeshRenderer clusterRight;
	public MeshRenderer clusterRightRight;

	public Material[] clusterMaterials;
	public Material clusterUnknown;
	
	public ClusterSlide clusterSlider;

	public OpenIABBilling openiabbilling;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null after the scene is destroyed.
	/// </summary>
	public static ClusterManager Instance;
	public SponsorPayController spController;
	
	/// <summary>
	/// Filled by Init and used only to place the empty slots.
	/// </summary>
	private float centerPos;
	private float bigWidth;
	public float emptyWidth;

	/// <summary>
	/// currentClusterId is the cluster in the centre and requiredClusterId comes from
	/// ClusterController. Both stay -1 until Start.
	/// </summary>
	private int currentClusterId = -1;
	private int requiredClusterId = -1;
	
	private void Awake () {
		Instance = this;
	}
		
	private void Start () {
		print("ClusterManager start");
		
		// The rate controller is paused while this scene lives and unpaused in OnDestroy.
		if (RateController.IsInstancePresent) {
			RateController.Instance.Pause = true;
		}
		
		GSManager.Instance.SaveMeAsCurrentScene("Cluster");
		
		// Init must run before SetView, because SetView places the empty slots from centerPos and
		// bigWidth.
		Init();
		
		requiredClusterId = ClusterController.Instance.GetRequiredCluster();	
		currentClusterId = requiredClusterId;
		
		SetView();
		
		SceneFaderBlack.Instance.HideBlack(AfterBlackHide);
		
		FlurryAgent.Instance.onStartSession();
	}

	protected void OnDestroy () {
		if (RateController.IsInstancePresent) {
			RateController.Instance.Pause = false;
		}
		
		FlurryAgent.Instance.onEndSession();
		
		Instance = null;
	}

	// При первом входе проверяем можно ли установить источники получения оферов и проверить купленные предметы
	private void AfterBlackHide () {			
		if(Globals.IsFullVersion() || Globals.IsPurchased()) {
			ReturnToGame();
			return;
		}

		// This local variable hides the field and comes from GetLastRequiredClusterId rather than
		// GetRequiredCluster. The field is left unchanged.
		int requiredClusterId = ClusterController.Instance.GetLastRequiredClusterId();

		if(ClusterController.Instance.IsClusterOpened(requiredClusterId)) {
			ReturnToGame();
			return;
		}	

		CheckForOpenedClusters();
	}
		
	/// <summary>
	/// For currentClusterId 3, the centre gets clusterMaterials[2] if cluster 3 is required or
	/// opened, and clusterUnknown otherwise. The earn button is shown only while the centre cluster
	/// is not opened.
	/// </summary>
	private void SetView () {
		if (requiredClusterId == currentClusterId) {
			clusterCenter.material = clusterMaterials[currentClusterId-1];
		} else if (ClusterController.Instance.IsClusterOpened(currentClusterId)) {
			clusterCenter.material = clusterMaterials[currentClusterId-1]; 		
		} else {
			clusterCenter.material = clusterUnknown;
 		}
		
		SetLeftView();
		SetRightView();
		
		if ( ClusterController.Instance.IsClusterOpened(currentClusterId) ) {
			btn_earn.SetActive(false);
		} else {
			btn_earn.SetActive(true);
		}
	}
	
	/// <summary>
	/// For id 2: clusterLeft shows cluster 1 from index 0. clusterLeftLeft is hidden because 2-3
	/// &lt; 0, and emptyLeft goes to the far slot. At id 1 both neighbours are hidden and emptyLeft
	/// takes the near slot.
	/// </summary>
	private void SetLeftView () {
		if (currentClusterId <= 1) {
			clusterLeft.gameObject.SetActive(false);
			clusterLeftLeft.gameObject.SetActive(false);
			btn_left.SetActive(false);
			emptyLeft.SetActive(true);
			SetEmptyNearCenter(emptyLeft.transform, true);
		} else {
			clusterLeft.gameObject.SetActive(true);
			if (requiredClusterId == currentClusterId-1) {
				clusterLeft.material = clusterMaterials[currentClusterId-2];
			} else if (ClusterController.Instance.IsClusterOpened(currentClusterId-1)){
				clusterLeft.material = clusterMaterials[currentClusterId-2];
			} else {
				clusterLeft.material = clusterUnknown;
			}
			
			if (currentClusterId-3 >= 0) {
				clusterLeftLeft.gameObject.SetActive(true);
				if (requiredClusterId == currentClusterId-2) {
					clusterLeftLeft.material = clusterMaterials[currentClusterId-3];
				} else if (ClusterController.Instance.IsClusterOpened(currentClusterId-2)){
					clusterLeftLeft.material = clusterMaterials[currentClusterId-3];
				} else {
					clusterLeftLeft.material = clusterUnknown;
				}
				emptyLeft.SetActive(false);
			} else {
				clusterLeftLeft.gameObject.SetActive(false);
				emptyLeft.SetActive(true);
				SetEmptyFarCenter(emptyLeft.transform, true);
			}
			btn_left.SetActive(true);
		}
	}
	
	/// <summary>
	/// For id 4: clusterRight shows cluster 5 from index 4. clusterRightRight is hidden because 4+1
	/// is not below 5, and emptyRight goes to the far slot. Together with the left side, this needs
	/// at least five materials.
	/// </summary>
	private void SetRightView () {
		if (currentClusterId >= 5) {
			clusterRight.gameObject.SetActive(false);
			clusterRightRight.gameObject.SetActive(false);
			btn_right.SetActive(false);		
			emptyRight.SetActive(true);
			SetEmptyNearCenter(emptyRight.transform, false);
		} else {
			clusterRight.gameObject.SetActive(true);
			if (requiredClusterId == currentClusterId+1) {
				clusterRight.material = clusterMaterials[currentClusterId];
			} else if (ClusterController.Instance.IsClusterOpened(currentClusterId+1)){
				clusterRight.material = clusterMaterials[currentClusterId];
			} else {
				clusterRight.material = clusterUnknown;
			}

			if (currentClusterId+1 < 5) {
				clusterRightRight.gameObject.SetActive(true);
				if (requiredClusterId == currentClusterId+2) {
					clusterRightRight.material = clusterMaterials[currentClusterId+1];
				} else if (ClusterController.Instance.IsClusterOpened(currentClusterId+2)){
					clusterRightRight.material = clusterMaterials[currentClusterId+1];
				} else {
					clusterRightRight.material = clusterUnknown;
				}
				emptyRight.SetActive(false);
			} else {
				clusterRightRight.gameObject.SetActive(false);
				emptyRight.SetActive(true);
				SetEmptyFarCenter(emptyRight.transform, false);
			}
			btn_right.SetActive(true);
		}
	}
	
	#region Button Nav
	/// <summary>
	/// Ignored while the slider is easing. The id is clamped so it never drops below 1.
	/// </summary>
	public void ClickLeft () {
        if(clusterSlider.isCorrecting) return;
		currentClusterId--;
		if (currentClusterId <= 1) {
			currentClusterId = 1;
		}
		SetView();
	}

	public void ClickRight () {
        if(clusterSlider.isCorrecting) return;
		currentClusterId++;
		if (currentClusterId >= 5) {
			currentClusterId = 5;
		}
		SetView();
	}
	
	public void ClickBack () {
		SceneFaderBlack.Instance.SwitchToScene("MainMenu");	
	}
	
	/// <summary>
	/// An empty last scene name falls back to "ww0".
	/// </summary>
	public void ReturnToGame () {
		print("ReturnToGame()");
		string lastSceneName = ClusterController.Instance.GetLastSceneName();
		print("lastSceneName:"+lastSceneName);
		if (lastSceneName == string.Empty) {
			lastSceneName = "ww0";
		}
		SceneFaderBlack.Instance.SwitchToScene(lastSceneName);
	}
	
	public void ClickUnlock () {
		FlurryAgent.Instance.logEvent("ButtonBuy");
		openiabbilling.Purchase();
	}
	#endregion
	
	#region Earn
	/// <summary>
	/// The offer wall is opened for requiredClusterId, which may differ from the cluster shown in
	/// the centre.
	/// </summary>
	public void ClickEarn ()
	{
		spController.StartSP();
		
		// Показ предложения сделать предложение.
		spController.LaunchUnlockOfferWall(requiredClusterId);
	}
	
	void CheckForOpenedClusters ()
	{
        // StartSP is called before each spController request, both here and in ClickEarn.
        spController.StartSP();
        // По окончанию загрузки, если не покупали ничего, проверяем кластеры.
        spController.requestUnlockItemsStatus(requiredClusterId);
	}
	
	/// <summary>
	/// The unlock check runs again each time the application regains focus.
	/// </summary>
	void OnApplicationFocus (bool focusStatus) {
		if (focusStatus) {
			CheckForOpenedClusters();
		}
	}
	
	/// <summary>
	/// Marks the centre cluster as opened, then leaves the scene.
	/// </summary>
	public void EarchSuccessed () {
		ClusterController.Instance.SetClusterOpen(currentClusterId);
		ReturnToGame();
	}
	#endregion
	
	
	/// <summary>
	/// The handlers are added and removed in pairs. Otherwise the static events would keep a
	/// reference to this manager and keep calling it after it is disabled.
	/// </summary>
	private void OnEnable () {
		OpenIABBilling.handlersPurchaseSuccessed += this.androidNotificationPurchaseSucceded;
		OpenIABBilling.handlersRestoreSuccessed += this.androidNotificationRestoreSucceded;
	}
	private void OnDisable () {
		OpenIABBilling.handlersPurchaseSuccessed -= this.androidNotificationPurchaseSucceded;
		OpenIABBilling.handlersRestoreSuccessed -= this.androidNotificationRestoreSucceded;
	}
	void androidNotificationPurchaseSucceded (string notification) {
		PurchaseSucceeded();
	}
	void androidNotificationRestoreSucceded (string notification) {
		PurchaseRestoredSucceded();
	}
	
	public void PurchaseRestoredSucceded () {
		print("PurchaseRestoredSucceded");
		PurchaseSucceeded();
	}
	/// <summary>
	/// Stores donePurchase = 1 before leaving. A restored purchase takes this same path.
	/// </summary>
	public void PurchaseSucceeded () {
		PlayerPrefs.SetInt("donePurchase",1);
		ReturnToGame();
	}
	
	/// <summary>
	/// Checks the left side because dragging the slider right reveals the left cluster, and
	/// ClusterSlide answers such a drag with ClickLeft. Returns false at id 1 or while btn_left is
	/// hidden.
	/// </summary>
	public bool IsAllowRightSlide () {
		if (currentClusterId <= 1) {
			return false; 
		}
		if (!btn_left.gameObject.activeSelf) {
			return false;
		}
		return true;
	}
	
	public bool IsAllowLeftSlide () {
		if (currentClusterId >= 5) {
			return false;
		}
		if (!btn_right.gameObject.activeSelf) {
			return false;
		}
		return true;
	}
	
	private void Init () {
		centerPos = clusterCenter.transform.position.x;
		// bigWidth is the spacing between neighbouring cluster slots, taken from the centre and
		// right clusters.
		bigWidth = clusterRight.transform.position.x - centerPos;
	}
	
	/// <summary>
	/// With centerPos 0, bigWidth 10 and emptyWidth 2, the near slots sit at -2 (left) and 12
	/// (right), and the far slots sit at -12 and 22.
	/// </summary>
	private void SetEmptyNearCenter (Transform go, bool isLeftEmpty) {
		if (isLeftEmpty) {
			go.position = new Vector3(centerPos - emptyWidth, go.position.y, go.position.z);
		} else {
			go.position = new Vector3(centerPos + bigWidth + emptyWidth, go.position.y, go.position.z);
		}
	}
	
	private void SetEmptyFarCenter (Transform go, bool isLeftEmpty) {
		if (isLeftEmpty) {
			go.position = new Vector3(centerPos - bigWidth - emptyWidth, go.position.y, go.position.z);
		} else {
			go.position = new Vector3(centerPos + 2.0f * bigWidth + emptyWidth, go.position.y, go.position.z);
		}
	}
}
