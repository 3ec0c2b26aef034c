/*
 * Shows the user's privacy record as a table of slots and submits edits back to the hall. Refresh
 * rebuilds every slot from FIELDS and keeps the record as a baseline. OnSaveBtnClick compares each
 * editable input with that baseline, sends only the values that differ, and writes them into the
 * baseline so the next save compares against what was sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto.Model;

/// <summary>
/// 真实信息（临时单例Panel），从扩展菜单打开；打开前已向大厅请求隐私数据。
/// 大厅的回答到了以后，每一项一格（PrivacyInfoSlot）：能改的项在输入框里，设备信息只显示在下面的标签里。
/// </summary>
public class PrivacyPanel : ForegroundTempPanel<PrivacyPanel>
{
    /// <summary>
    /// 一项真实信息：名称、从 CUserPrivacy 读出的值（没有时 null）、改它的方法（只读的项没有）。
    /// </summary>
    private class Field
    {
        public readonly string name;
        public readonly Func<CUserPrivacy, string> get;
        public readonly Action<CUserPrivacy, string> set;

        public Field(string name, Func<CUserPrivacy, string> get, Action<CUserPrivacy, string> set)
        {
            this.name = name;
            this.get = get;
            this.set = set;
        }
    }

    /// <summary>
    /// The order here is the order of rows in the table. A getter returns null when its has_ flag
    /// is false, so an absent value differs from a present empty one. A null setter marks the field
    /// as read-only.
    /// </summary>
    private static readonly Field[] FIELDS = {
        new Field("真实姓名", p => p.has_real_name ? p.real_name : null, (p, v) => p.SetRealName(v)),
        new Field("身份证号", p => p.has_id_card ? p.id_card : null, (p, v) => p.SetIdCard(v)),
        new Field("手机号码", p => p.has_phone_number ? p.phone_number : null, (p, v) => p.SetPhoneNunber(v)),
        new Field("电子邮箱", p => p.has_email ? p.email : null, (p, v) => p.SetEmail(v)),
        new Field("所在城市", p => p.has_city ? p.city : null, (p, v) => p.SetCity(v)),
        new Field("详细地址", p => p.has_addr ? p.addr : null, (p, v) => p.SetAddr(v)),
        new Field("学校", p => p.has_school ? p.school : null, (p, v) => p.SetSchool(v)),
        new Field("职业", p => p.has_job ? p.job : null, (p, v) => p.SetJob(v)),
        new Field("公司", p => p.has_company ? p.company : null, (p, v) => p.SetCompany(v)),
        new Field("设备", p => p.has_device ? p.device : null, null),
        new Field("IMEI", p => p.has_imei ? p.imei : null, null),
        new Field("经度", p => p.has_longitude ? p.longitude.ToString() : null, null),
        new Field("纬度", p => p.has_latitude ? p.latitude.ToString() : null, null),
    };

    public GameObject slotPrefab;
    public UITable slotsTable;

    /// <summary>
    /// Holds the record last passed to Refresh. Saving reads from it and writes the sent values
    /// back into it.
    /// </summary>
    private CUserPrivacy shown;
    // 每一格和它显示的项
    private List<KeyValuePair<Field, PrivacyInfoSlot>> slots = new List<KeyValuePair<Field, PrivacyInfoSlot>>();

    /// <summary>
    /// Opens the panel from its ForegroundUI prefab unless one is already open.
    /// </summary>
    public static void Load()
    {
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.privacyPanelPrefab);
        }
    }

    /// <summary>
    /// 大厅送来的隐私数据；没有打开的Panel时什么都不做。
    /// </summary>
    public static void RefreshInterface(CUserPrivacy privacy)
    {
        if (Instance)
        {
            Instance.Refresh(privacy);
        }
    }

    /// <summary>
    /// 能改的项都有一格（没有值时空着），只读的项只在有值时显示。
    /// </summary>
    public void Refresh(CUserPrivacy privacy)
    {
        foreach (KeyValuePair<Field, PrivacyInfoSlot> old in slots)
        {
            // DestroyImmediate removes the old slots at once, so the Reposition call at the end
            // lays out only the new ones. Without it, the old children would still be counted,
            // because Destroy leaves them until the end of the frame.
            DestroyImmediate(old.Value.gameObject);
        }
        slots.Clear();
        shown = privacy;
        foreach (Field field in FIELDS)
        {
            string value = field.get(privacy);
            if (field.set == null && value == null)
            {
                continue;
            }
            GameObject go = Instantiate(slotPrefab) as GameObject;
            go.transform.parent = slotsTable.transform;
            TransformHelper.ResetTransform(go.transform);
            PrivacyInfoSlot slot = go.GetComponent<PrivacyInfoSlot>();
            slot.leftLabel.text = field.name;
            // Each slot keeps only one of its two displays. Read-only values go to the bottom
            // label and the input is removed; editable values go to the input and the label is
            // removed. OnSaveBtnClick relies on editable rows still having rightInput.
            if (field.set == null)
            {
                slot.bottomLabel.text = value;
                slot.DestroyRightInput();
            }
            else
            {
                slot.rightInput.text = value;
                slot.DestroyBottomLabel();
            }
            // Pairing each slot with its Field lets saving reach the row's getter and setter
            // without looking anything up by name.
            slots.Add(new KeyValuePair<Field, PrivacyInfoSlot>(field, slot));
        }
        slotsTable.Reposition();
    }

    /// <summary>
    /// 只送改过的项；送出的值就是下次保存比较的值。
    /// </summary>
    void OnSaveBtnClick()
    {
        CUserPrivacy changed = new CUserPrivacy();
        foreach (KeyValuePair<Field, PrivacyInfoSlot> slot in slots)
        {
            // A missing value counts as empty text, so an untouched empty input is not sent. With
            // real_name absent, input "" is skipped and input "abc" is sent. Read-only rows are
            // skipped by the null-setter check.
            if (slot.Key.set != null && slot.Value.rightInput.text != (slot.Key.get(shown) ?? string.Empty))
            {
                slot.Key.set(changed, slot.Value.rightInput.text);
                // Writing into shown as well means a second save without edits finds no
                // differences, though it still submits a message with no fields set.
                slot.Key.set(shown, slot.Value.rightInput.text);
            }
        }
        HallEventManager.Instance.RequestSubmitPrivacy(new Proto.FenmeTo.USubmitPrivacy(changed));
    }
}
