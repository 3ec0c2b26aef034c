/*
 * Shows a gift box that spins its light until it is opened, by a click or automatically after
 * eight seconds. It then scatters its contents through ItemGift, shows a toast and destroys
 * itself.
 */
using UnityEngine;

public class HallGift : MonoBehaviour {

	public Proto.Model.CGift gift;
	public Transform lightBg;
	
	void Start() {
		Invoke("OnGiftClick", 8);
	}
	void Update() {
		// Converts degPerSec to radians, so 60 gives a full turn every six seconds.
		lightBg.RotateAround(Vector3.forward, GiftPanel.Instance.degPerSec * Mathf.Deg2Rad * Time.deltaTime);
	}
	void OnGiftClick() {
		// Cancelling the timer and removing the collider keep the gift from opening twice.
		CancelInvoke();
		Destroy(collider);
		AudioManager.PlayOneShot(AudioManager.Instance.礼物炸开);
        ItemGift.PopGiftPacks(gift, transform.localPosition);
		Toast.CreateToast("恭喜获得" + (gift.has_gift_name ? gift.gift_name : "神秘礼包") + "，快去背包看看多了什么吧");
		Destroy(gameObject);
	}
}
