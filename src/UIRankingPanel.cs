/*
 * Fills one ranking row. SetRankScore shows a medal sprite or a numbered label for the rank,
 * writes the name and score, tints them when the row is the player's own, and lights at most one
 * track-record sprite. DragPanelContents returns the UIDragPanelContents that Awake finds on the
 * same object, so it is null before Awake runs or when that component is absent.
 */
using UnityEngine;

public class UIRankingPanel : MonoBehaviour
{
    /// <summary>
    /// Sets the size of the default m_TrackRecords array; track_record values are used directly as
    /// indexes into it.
    /// </summary>
    private const int MAX_TRACK_RECORD_NUM = 11;

    [SerializeField] private UILabel m_NameLabel;
    [SerializeField] private UILabel m_ScoreLabel;
    [SerializeField] private GameObject m_RankParentObject;
    [SerializeField] private UILabel m_RankLabel;
    [SerializeField] private UISprite m_TopRankSprite;
    [SerializeField] private UISprite m_SecondRankSprite;
    [SerializeField] private UISprite m_ThirdRankSprite;
    [SerializeField] private Color m_MyScoreColor = Color.white;
    [SerializeField] private UISprite[] m_TrackRecords = new UISprite[MAX_TRACK_RECORD_NUM];

    private UIDragPanelContents m_DragPanelContents;

    private void Awake()
    {
        m_DragPanelContents = gameObject.GetComponent<UIDragPanelContents>();
    }

    public UIDragPanelContents DragPanelContents
    {
        get { return m_DragPanelContents; }
    }

    public void SetRankScore( int rank, string name, string score, SaveData.TRACK_RECORD track_record = SaveData.TRACK_RECORD.NONE, bool mine = false )
    {
        // オブジェクトの一時非アクティブ化
        NGUITools.SetActiveChildren( m_RankParentObject, false );

        // ランク設定
        switch( rank )
        {
            case 1: NGUITools.SetActive( m_TopRankSprite.gameObject, true ); break;
            case 2: NGUITools.SetActive( m_SecondRankSprite.gameObject, true ); break;
            case 3: NGUITools.SetActive( m_ThirdRankSprite.gameObject, true ); break;
            // Ranks other than 1 to 3, including zero or negative ones, get a text label: the
            // number followed by the common RANKING_RANK message, so rank 12 gives "12" plus that
            // suffix.
            default:
                NGUITools.SetActive( m_RankLabel.gameObject, true );
                m_RankLabel.text = rank.ToString() + App.UI.GetCommonMessage( Message.Common_msg.RANKING_RANK );
                break;
        }

        // マイスコアは色を変える
        if( mine )
        {
            // Builds an NGUI color tag from the inspector color, scaling each channel to 0-255 and
            // writing it as two hex digits: (1, 0.5, 0) gives FF, 7F (127) and 00, so the tag is
            // "[FF7F00]"; the closing "[-]" ends the tint after the text.
            string rHex = ( (int)( m_MyScoreColor.r * 255 ) ).ToString( "X2" );
            string gHex = ( (int)( m_MyScoreColor.g * 255 ) ).ToString( "X2" );
            string bHex = ( (int)( m_MyScoreColor.b * 255 ) ).ToString( "X2" );
            string hex = "[" + rHex + gHex + bHex + "]";
            m_NameLabel.text = hex + name + "[-]";
            m_ScoreLabel.text = hex + score + "[-]";
        }
        else
        {
            // ランキング情報設定
            m_NameLabel.text = name;
            m_ScoreLabel.text = score;
        }
            
        // 全記録情報をオフにして該当記録のみアクティブ化
        foreach( var record in m_TrackRecords )
        {
            NGUITools.SetActive( record.gameObject, false );
        }
        if( track_record != SaveData.TRACK_RECORD.NONE )
        {
            // The enum value is the array index, and NONE leaves every record sprite hidden.
            NGUITools.SetActive( m_TrackRecords[ (int)track_record ].gameObject, true );
        }
    }
}
