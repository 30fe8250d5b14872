/*
 * One tappable quest-area entry in a list. Setup fills its name, chapter label, banner sprite and
 * New/Cleared badges from the given ids and status. A pointer click passes the stored area id to
 * whatever callback was assigned through onTapContent, so Setup must run before a click.
 */
using CalviVio;
using UnityEngine;
using UnityEngine.UI;

namespace PRIVEREL {
/// <summary>
/// 各クエストエリアのコンテンツ.
/// </summary>
public class QuestAreaContent : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    private int _areaId; 
    private int _dungeonId;

    
    [SerializeField] Image _bannerImage;
    [SerializeField] Text _textAreaName;
    [SerializeField] Text _textChapter;
    [SerializeField] Image _imageStatusNew;
    [SerializeField] Image _imageStatusCleared;

    /// <summary>
    /// Starts as a no-op lambda, so a click before any handler is assigned does nothing instead of
    /// throwing.
    /// </summary>
    private System.Action<int> _onTapContent = (areaId) => { };

    public int areaId { get { return _areaId; } }
    public int dungeonId { get { return _dungeonId; } }

    public System.Action<int> onTapContent { set { _onTapContent = value; } }

    // Use this for initialization
    public void Start()
    {

    }

    /// <summary>
    /// コンテンツをセットアップする.
    /// </summary>
    /// <param name="areaId"></param>
    /// <param name="areaName"></param>
    /// <param name="status"></param>
    public void Setup(int areaId, int dungeonId, string areaName, QuestStatus status)
    {
        _areaId = areaId;
        _dungeonId = dungeonId;
        _textAreaName.text = areaName;

        // 章
        _textChapter.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)2016, (LanguageColumnId)Singleton<LanguageManager>.Instance.Current, _areaId);

        // バナー取得.
        var sprite = SingletonMonoBehaviour<LocalAssetbundleManager>.Instance.GetQuestBannerNameData((Area)areaId);
        // The banner is looked up by the area id cast to Area; in SceneQuest the quest banners are
        // loaded before the area panel is shown and loaded.
        _bannerImage.sprite = sprite;

        // Both badges are optional and null-checked; any status other than New or Cleared hides
        // whichever badges exist.
        if (_imageStatusNew != null)
        {
            _imageStatusNew.gameObject.SetActive(status == QuestStatus.New);
        }
        if (_imageStatusCleared != null)
        {
            _imageStatusCleared.gameObject.SetActive(status == QuestStatus.Cleared);
        }
    }

    /// <summary>
    /// オブジェクトがクリックされた.
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
         Debug.Log("OnPointerClick");
        _onTapContent(_areaId);
    }
}

}
