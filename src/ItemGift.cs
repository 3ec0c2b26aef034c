/*
 * Animates reward icons that burst out of a gift. Each icon falls under gravity, bounces on a
 * horizontal plane with damping and friction, and comes to rest. PopGiftPacks turns a gift message
 * into such icons, and PopAItemGift builds each one under GiftPanel. OnGiftHover, run after a
 * random delay, flies the icon to the player figure and credits the money, cash or experience it
 * carries, which OnGiftCollected then shows as a floating label.
 */
using UnityEngine;

public class ItemGift : MonoBehaviour {
	
	public UISprite uiSprite;
	public BoxCollider btnCldr;
	public float localPlaneY;
	public long addMoney;
	public long addCash;
	public long addExp;
	public Vector2 tarMovePos;

    /// <summary>
    /// Gravity in local UI units per second squared, pointing down.
    /// </summary>
    static Vector2 g = new Vector2(0, -2000);
    Vector2 v;
    Vector2 s;
    /// <summary>
    /// recover scales the vertical speed on each bounce; mu is the friction applied to horizontal
    /// speed at that moment.
    /// </summary>
    static float recover = 0.5f, mu = 0.2f;
    bool hasTouched;
    /// <summary>
    /// Local position that collected icons fly to.
    /// </summary>
    public static readonly Vector2 MY_FIGURE_POS = new Vector2(-360, 200);
    void Start() {
        // The integer Random.Range excludes its upper bound, so the sign factor is -1 or 1.
        // Horizontal speed therefore lands in [-550, -51] or [50, 549], with an upward speed of
        // 250.
        v = new Vector2((UnityEngine.Random.Range(0, 2) * 2 - 1) * 300 + UnityEngine.Random.Range(-250, 250), 250);
        s = VectorHelper.V3ToV2(transform.localPosition);
        // Sizes the collider to the sprite's scaled size and keeps it off until the icon comes to
        // rest.
        btnCldr.size = VectorHelper.V2ToV3(Vector2.Scale(uiSprite.relativeSize, VectorHelper.V3ToV2(uiSprite.transform.localScale)), 0);
        btnCldr.enabled = false;
    }
    void Update() {
        if(s.y <= localPlaneY) {
            if(v.y < 0) {
                // Friction removes |vy|·(1+recover)·mu from the horizontal speed, clamped at zero
                // with the sign kept. For example, vx 300 and vy -400 give 300 - 400·1.5·0.2 =
                // 180, and vy becomes 200.
                v.x = Mathf.Sign(v.x) * Mathf.Max(0, Mathf.Abs(v.x) + v.y * (1 + recover) * mu);
                v.y = Mathf.Abs(v.y) * recover;
                // Mirrors the overshoot back above the plane, damped. With the plane at -200 and
                // s.y at -210, s.y becomes -195.
                s.y = localPlaneY + (localPlaneY - s.y) * recover;
            }
            // Below 50 units per second the icon counts as settled: it becomes clickable and this
            // component stops updating.
            if(v.magnitude < 50) {
                btnCldr.enabled = true;
                enabled = false;
            }
        }
        else {
            v += g * Time.deltaTime;
            s += v * Time.deltaTime;
        }
        transform.localPosition = VectorHelper.V2ToV3(s, transform.localPosition.z);
    }
	public static ItemGift PopAGoldEgg(long money) {
		// Size grows with the log of the amount. Money 1000 gives log10(3000) ≈ 3.48 and a scale
		// of about 1.34.
		float bigness = Mathf.Log10(money*3);
		Commodity gold = Commodity.GetCommodityByName("GoldEgg");
		ItemGift itemGift = ItemGift.PopAItemGift(Vector3.zero, -200, gold, GiftPanel.Instance.transform, MY_FIGURE_POS, 0.3f + bigness*0.3f);
		itemGift.addMoney = money;
		return itemGift;
	}
	public static ItemGift PopAYinpiao(long cash) {
		float bigness = Mathf.Log10(cash*3);
		Commodity yinPiao = Commodity.GetCommodityByName("Yinpiao");
		ItemGift itemGift = ItemGift.PopAItemGift(Vector3.zero, -200, yinPiao, GiftPanel.Instance.transform, MY_FIGURE_POS, 0.8f + bigness*0.8f);
		itemGift.addCash = cash;
		return itemGift;
	}
	public static ItemGift PopAItemGift(Vector3 pos, float localPlaneY, Commodity item, Transform parent, Vector2 tarMovePos) {
		return PopAItemGift(pos, localPlaneY, item, parent, tarMovePos, 1);
	}
	public static ItemGift PopAItemGift(Vector3 pos, float localPlaneY, Commodity item, Transform parent, Vector2 tarMovePos, float relScale) {
        // Going through Instance also creates the gift panel if none exists, before it is
        // activated.
        NGUITools.SetActive(GiftPanel.Instance.gameObject, true);
		GameObject p = Instantiate(GiftPanel.Instance.itemGiftPrefab) as GameObject;
		p.name = "ItemGift(name=" + item.cname + ", type=" + item.type;
		p.transform.parent = parent;
		p.transform.localPosition = pos;
		p.transform.localScale = Vector3.one;
		ItemGift ig = p.GetComponent<ItemGift>();
		ig.localPlaneY = localPlaneY;
		ig.uiSprite.atlas = item.Atlas;
		ig.uiSprite.spriteName = item.SpriteName;
		// Falls back to a default icon when the commodity has no atlas or its sprite is not in
		// that atlas.
		if(ig.uiSprite.atlas == null || ig.uiSprite.atlas.GetSprite(item.SpriteName) == null) {
			ig.uiSprite.atlas = AtlasManager.itemAtlas;
			ig.uiSprite.spriteName = "goodsicon-default";
		}
		ig.uiSprite.MakePixelPerfect();
		// Multiplies only x and y by relScale, on top of the pixel-perfect size.
		ig.transform.localScale = Vector3.Scale(ig.transform.localScale, new Vector3(relScale, relScale, 1));
		ig.tarMovePos = tarMovePos;
		// Auto-collects the icon after 8 to 10 seconds.
		ig.Invoke("OnGiftHover", UnityEngine.Random.Range(8f, 10f));
		return ig;
	}
    public static void PopGiftPacks(Proto.Model.CGift gift) {
        PopGiftPacks(gift, Vector3.zero);
    }
    /// <summary>
    /// Each bag item whose commodity is known pops a single icon whatever its count, and is
    /// credited at once through AttainItems. Money, experience and second money are split across
    /// icons and credited only when each icon is collected.
    /// </summary>
    public static void PopGiftPacks(Proto.Model.CGift gift, Vector3 pos) {
        AudioManager.PlayOneShot(AudioManager.Instance.礼物炸开);
        Commodity itemgftcmdt;
        foreach(Proto.Model.CBagItem item in gift.items) {
            itemgftcmdt = Commodity.GetCommodityByName(item.cname);
            if(itemgftcmdt != null) {
                ItemGift.PopAItemGift(pos, -200, itemgftcmdt, GiftPanel.Instance.transform, MY_FIGURE_POS);
                MyInfo.Instance.AttainItems(item.cname, item.count);
            }
        }
        if(gift.has_money && gift.money > 0) {
            // The amount is divided by a power of ten in half-decade steps, which always gives 1
            // to 3 icons. For example, 5000 gives log 3.70, floor(7.40)/2 = 3.5, magn ≈ 3162 and
            // count = round(1.58) = 2.
            float bgness = Mathf.Log10(gift.money);
            float magn = Mathf.Pow(10, Mathf.Floor(bgness * 2)/2);
            int count = Mathf.RoundToInt(gift.money / magn);
            itemgftcmdt = Commodity.GetCommodityByName("GoldEgg");
            for(int i = 0; i < count; i++) {
                ItemGift itmgft = ItemGift.PopAItemGift(pos, -200, itemgftcmdt, GiftPanel.Instance.transform, MY_FIGURE_POS, 0.3f + bgness*0.3f);
                // Integer shares that sum exactly to the amount. For example, 3001 over 3 icons
                // gives 1000, 1000 and 1001.
                itmgft.addMoney = gift.money * (i + 1) / count - gift.money * i / count;
            }
        }
        // Experience uses the same icon count and split as money.
        if(gift.has_exp && gift.exp > 0) {
            float bgness = Mathf.Log10(gift.exp);
            float magn = Mathf.Pow(10, Mathf.Floor(bgness * 2)/2);
            int count = Mathf.RoundToInt(gift.exp / magn);
            itemgftcmdt = Commodity.GetCommodityByName("ExpCoin");
            for(int i = 0; i < count; i++) {
                ItemGift itmgft = ItemGift.PopAItemGift(pos, -200, itemgftcmdt, GiftPanel.Instance.transform, MY_FIGURE_POS, 0.3f + bgness*0.3f);
                itmgft.addExp = gift.exp * (i + 1) / count - gift.exp * i / count;
            }
        }
        // Second money uses the same split but the larger cash icon scale.
        if(gift.has_second_money && gift.second_money > 0) {
            float bgness = Mathf.Log10(gift.second_money);
            float magn = Mathf.Pow(10, Mathf.Floor(bgness * 2)/2);
            int count = Mathf.RoundToInt(gift.second_money / magn);
            itemgftcmdt = Commodity.GetCommodityByName("Yinpiao");
            for(int i = 0; i < count; i++) {
                ItemGift itmgft = ItemGift.PopAItemGift(pos, -200, itemgftcmdt, GiftPanel.Instance.transform, MY_FIGURE_POS, 0.8f + bgness*0.8f);
                itmgft.addCash = gift.second_money * (i + 1) / count - gift.second_money * i / count;
            }
        }
    }
	void OnGiftHover() {
		CancelInvoke();
		// The guard credits the reward once even if this is reached both by the timer and another
		// way.
		if(hasTouched) {
			return;
		}
		hasTouched = true;
		AudioManager.PlayOneShot(AudioManager.Instance.捡东西);
		TweenPosition.Begin(gameObject, 0.3f, tarMovePos, UITweener.Method.EaseIn);
		TweenScale.Begin(gameObject, 0.3f, Vector3.zero, UITweener.Method.EaseIn);
		if (addMoney > 0) {
			MyInfo.Instance.money += addMoney;
		}
		if (addCash > 0) {
			MyInfo.Instance.cash += addCash;
		}
		if (addExp > 0) {
			MyInfo.Instance.exp += addExp;
		}
		// The tween Begin call attached a TweenPosition, which is fetched here so the label
		// appears when the 0.3 s flight ends, before the 0.5 s destroy.
		GetComponent<TweenPosition>().onFinished = OnGiftCollected;
        PersonInfoPanel.RefreshInfoInterface();
		Destroy(gameObject, 0.5f);
	}
	void OnGiftCollected(UITweener uiTwnr) {
		// Item icons carry no amount, so they get no label.
		if (addMoney == 0 && addCash == 0 && addExp == 0) {
			return;
		}
		// Places the label at a random point within 70 units of the icon.
		Vector3 promoteLabelPos = VectorHelper.V3ToV2(transform.localPosition) + Random.insideUnitCircle*70;
		// Only one label is shown, checking money, then cash, then experience; each kind gets its
		// own suffix character.
		if (addMoney > 0) {
			PopupGiftLabel(string.Format("{0}▓", addMoney), promoteLabelPos);
		} else if (addCash > 0) {
			PopupGiftLabel(string.Format("{0}㈠", addCash), promoteLabelPos);
		} else if (addExp > 0) {
			PopupGiftLabel(string.Format("{0}㈡", addExp), promoteLabelPos);
		}
	}
	/// <summary>
	/// The label drifts 10 units up over one second and is destroyed at 1.2 seconds.
	/// </summary>
	public static void PopupGiftLabel(string text, Vector2 startPos) {
		GameObject aScore = Instantiate(GiftPanel.Instance.popupNumberPrefab) as GameObject;
		aScore.transform.parent = GiftPanel.Instance.transform;
		TransformHelper.ResetTransform(aScore.transform);
		aScore.transform.localPosition = startPos;
		TweenPosition.Begin(aScore, 1.0f, aScore.transform.localPosition + 10*Vector3.up);
		UILabel lbl = aScore.GetComponent<UILabel>();
		lbl.text = text;
		Destroy(aScore, 1.2f);
	}
}
