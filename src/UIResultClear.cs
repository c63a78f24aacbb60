/*
 * Runs the stage result screen. SetScoreAndRank blanks the score labels and sends the ranking
 * score when a user name exists. It then starts a coroutine that counts the time, trick and coin
 * scores into the total, in an order set by the mission type. After that the coroutine reveals
 * clear or failed text, the rank panel, the high-score mark and any unlock dialog. Awake saves the
 * row positions and wires the button paths to handlers. The stage-select, retry and return-title
 * handlers may first open the ranking registration dialog once, giving it actions that send the
 * score and then carry on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Runner;
using Models = Runner.Models;

using UnityEngine;

public class UIResultClear : UIRetryMenuBase
{
    // スター最大画像数
    private const int MAX_STAR_NUM = 3;

    // スコア
    [SerializeField] private UILabel m_Time;
    [SerializeField] private UILabel m_Coin;
    [SerializeField] private UILabel m_TrickPoint;
    [SerializeField] private UILabel m_TotalScore;
    [SerializeField] private UILabel m_TargetScore;
    [SerializeField] private UILabel m_StageClear;
    [SerializeField] private UILabel m_TargetScoreCaption;
    [SerializeField] private UIWidget m_TimeCaption;
    [SerializeField] private UIWidget m_CoinCaption;
    [SerializeField] private UIWidget m_TrickPointCaption;

    /// <summary>
    /// Row slots; only their positions saved at Awake are used, so rows can be moved between slots
    /// for each mission type.
    /// </summary>
    [SerializeField] private Transform[] m_Places;

    private UnityEngine.Vector3[] m_Points;

    private UILabel m_ScoreLabel;
    private GameObject m_PanelStar;

    // ランク
    private GameObject m_PanelRank;
    private UILabel m_RankLabel;
    [SerializeField] private UISprite m_HighScoreSprite;

    // ボタン
    private UIRetryMenuBase.ButtonCallbackInfo[] m_ButtonInfo = new UIRetryMenuBase.ButtonCallbackInfo[]
    {
        new  UIRetryMenuBase.ButtonCallbackInfo( "Panel Background/Button SNS", "OnPushSNS" ),
        new  UIRetryMenuBase.ButtonCallbackInfo( "Panel Star/Button StageSelect Icon", "OnPushStageSelect" ),
        new  UIRetryMenuBase.ButtonCallbackInfo( "Panel Star/Button Retry Icon", "OnPushRetry" ),
        new  UIRetryMenuBase.ButtonCallbackInfo( "Panel Star/Button Next Icon",   "OnPushNext" ),
        new  UIRetryMenuBase.ButtonCallbackInfo( "Panel Rank/Button Title", "OnPushStageSelect" ),
        new  UIRetryMenuBase.ButtonCallbackInfo( "Panel Rank/Button Retry", "OnPushRetry" ),
    };

    // スタースプライト情報
    private UISprite[] m_BlankStarSprite = new UISprite[ MAX_STAR_NUM ];
    private UISprite[] m_StarSprite = new UISprite[ MAX_STAR_NUM ];

    /// <summary>
    /// Each pair yields a value label and its caption, so RelocatePair moves them together as one
    /// row.
    /// </summary>
    IEnumerable<UIWidget> timePair
    {
        get
        {
            yield return m_Time;
            yield return m_TimeCaption;
        }
    }

    IEnumerable<UIWidget> trickPointPair
    {
        get
        {
            yield return m_TrickPoint;
            yield return m_TrickPointCaption;
        }
    }

    IEnumerable<UIWidget> coinPair
    {
        get
        {
            yield return m_Coin;
            yield return m_CoinCaption;
        }
    }
    void Awake()
    {
        // Must run before any animation reads m_Points.
        SavePoints();

        // ボタンコールバック設定
        for( int i = 0; i < m_ButtonInfo.GetLength( 0 );i++ )
        {
            // Binds each entry's child path to its named handler, so the Panel Rank buttons reach
            // the same handlers as the Panel Star ones.
            AttachEventToButtonMessage( ref m_ButtonInfo[ i ] );
        }

        // ランクオブジェクト探索
        Transform obj_find = transform.FindChild( "Panel Rank" );
        if( obj_find != null )
        {
            m_PanelRank = obj_find.gameObject;
            if( m_PanelRank != null )
            {
                // ランクラベル取得
                Transform label_find = m_PanelRank.transform.FindChild( "Label Rank" );
                if( label_find != null )
                {
                    m_RankLabel = label_find.gameObject.GetComponent<UILabel>();
                }
            }
        }

        // スコアラベル
        obj_find = transform.FindChild( "Panel Middle/Label Score" );
        if( obj_find != null )
        {
            m_ScoreLabel = obj_find.gameObject.GetComponent<UILabel>();
        }

        // Returns the UISprite of a named child, or null when the parent or child is missing, so
        // absent stars leave null entries.
        var get_child_sprite = new System.Func<UnityEngine.Transform, string, UISprite>(
                ( parent, obj_name ) =>
                {
                    if( parent == null ) return null;
                    UnityEngine.Transform child = parent.FindChild( obj_name );
                    if( child == null ) return null;
                    return child.gameObject.GetComponent<UISprite>();
                }
            );

        // スタースプライト情報
        obj_find = transform.FindChild( "Panel Star" );
        if( obj_find != null )
        {
            m_PanelStar = obj_find.gameObject;
            m_BlankStarSprite[ 0 ] = get_child_sprite( obj_find, "Left Sprite (icon_nostar)" );
            m_BlankStarSprite[ 1 ] = get_child_sprite( obj_find, "Center Sprite (icon_nostar)" );
            m_BlankStarSprite[ 2 ] = get_child_sprite( obj_find, "Right Sprite (icon_nostar)" );
        }

        //LINEの表示非表示
        Transform LINE = base.transform.FindChild( "Panel Rank/Button Line" );
        if (LINE != null)
        {
            // The Panel Rank/Button Line object is shown only when Native.checkInstallPackage
            // reports the named package as installed.
            NGUITools.SetActive(LINE.gameObject, Native.checkInstallPackage("jp.naver.line.android"));
        }
    }

    private void SavePoints()
    {
        // Copies the Vector3 values, so later Relocate calls on the same transforms do not move
        // the saved slots.
        m_Points = m_Places.Select( x => x.localPosition ).ToArray();
    }

    void OnPushSNS()
    {
        App.UI.SNSMenu.ResultMode = true;
        App.UI.SNSMenu.Open();
    }

    void OnPushNext()
    {
        // Fades out and back in around the stage change, notifying GameControl when the fade
        // starts, after the fade-out and after the fade-in. ButtonLock is cleared as soon as the
        // fade-in starts, without waiting for it to finish.
        OnButtonPush(
            delegate()
            {
                // フェード開始通知
                App.GameControl.SendMessage( "OnRequestNextStageFadeStart" );
                App.UI.FadeOut(
                    delegate()
                    {
                        App.GameControl.SendMessage( "OnCompleteNextStageFadeOut" );
                        App.UI.FadeIn(
                            delegate()
                            {
                                App.GameControl.SendMessage( "OnCompleteNextStageFadeIn" );
                            },
                            1.0f
                        );
                        ButtonLock = false;
                    },
                    1.0f
                );
            }
        );
    }

    public override void Close()
    {
        base.Close();
        // The result screen is destroyed on close rather than hidden.
        Destroy( gameObject );
    }

    /// <summary>
    /// 結果画面にスコアを設定する
    /// </summary>
    /// <param name="result">リザルト</param>
    /// <param name="rank">ランク</param>
    /// <param name="isHighScore">HighScore取得か否か</param>
    /// <param name="unlocked">アンロックされたか否か</param>
    public void SetScoreAndRank( Models.Result result, string rank, bool isHighScore = false, bool unlocked = false )
    {
        // Shows the rank panel and hides the star panel here, but ScoreAnimation hides the rank
        // panel again until counting ends.
        NGUITools.SetActive( m_PanelRank, true );
        NGUITools.SetActive( m_PanelStar, false );

        if( result != null )
        {
            m_Time.text = string.Empty;
            m_Coin.text = string.Empty;
            m_TrickPoint.text = string.Empty;
            m_TotalScore.text = string.Empty;

            // A target of zero or less hides both the target caption and its value.
            if( result.targetScore > 0 )
                m_TargetScore.text = result.targetScore.ToString();
            else
            {
                m_TargetScoreCaption.enabled = false;
                m_TargetScore.text = string.Empty;
            }

            m_StageClear.text = string.Empty;
        }

        if( !string.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) )
        {
            // SendMessage runs synchronously, so the ranking data is prepared before
            // CurrentRankingPoint is checked below.
            App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );

            // Sends a score only when a ranking name exists, a result is given and the prepared
            // point is not the error value.
            if( result != null && SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE )
            {
                App.Ranking.sendData( result.stage.rankingId );
            }
        }

        // Runs even when result is null; in that case the coroutine skips counting and goes
        // straight to revealing the rank panel.
        StartCoroutine( ScoreAnimation( result, isHighScore, unlocked ) );
    }

    void Relocate(Vector3 pos, Transform t)
    {
        // Changes only y, so each row keeps its x layout when it moves into a slot.
        var c = t.localPosition;
        c.y = pos.y;
        t.localPosition = c;
    }

    void RelocatePair(Vector3 pos, IEnumerable<UIWidget> pair)
    {
        foreach (var x in pair)
        {
            Relocate(pos, x.transform);
        }
    }

    Coroutine AnimateElement(UILabel target, float value, System.Func<float, string> formatter, float totalFrom, float totalTo, float duration)
    {
        // Starts the COUNT sound effect for the count-up; it stops when the total tween reports
        // its end value.
        var sound = App.Sound.PlaySE( "COUNT", -1, 0, true );

        // Counts the total label from totalFrom to totalTo while the element label counts its own
        // value down to zero, both over duration: going from 0 to 500, the total rises to 500 as
        // the time display runs down to zero.
        StartCoroutine(Runner.Tween.ValueTo(totalFrom, totalTo, duration,
                                x =>
                                {
                                    m_TotalScore.text = ((int)x).ToString();

                                    // Stops the sound only when the tween reports exactly totalTo.
                                    if( x == totalTo )
                                    {
                                        App.Sound.StopSE( sound, 0.0f );
                                    }
                                }
                                
                                ));

        // Returns only the element tween, so callers wait on it; the total tween runs alongside it
        // for the same duration.
        return StartCoroutine(Runner.Tween.ValueTo(value, 0, duration,
                                x =>
                                        {
                                            target.text = formatter(x);
                                        }
                            ));
    }

    IEnumerator ScoreAnimationInTimeAttack(Models.Result result, float duration)
    {
        // Time-attack layout: time row in the first slot, trick in the second, coin in the third.
        RelocatePair(m_Points[0], timePair);
        RelocatePair(m_Points[1], trickPointPair);
        RelocatePair(m_Points[2], coinPair);

        m_Time.text = FormatTime( result.time );
        m_TrickPoint.text = FormatTrickPoint( result.trickScore );
        m_Coin.text = FormatCoin( result.coins );

        yield return new WaitForSeconds( 0.8f );

        // total accumulates so that each row's count-up continues from where the previous one
        // ended: with converted time 500 and trick 200, the total counts 0 to 500, then 500 to
        // 700, then on by the coin score.
        var total = 0;
        yield return AnimateElement(m_Time, result.time, FormatTime, total, total+ result.convertedTimeScore, duration);
        total += result.convertedTimeScore;

        yield return new WaitForSeconds( 0.3f );

        yield return AnimateElement(m_TrickPoint, result.trickScore, FormatTrickPoint, total, total + result.convertedTrickScore, duration);
        total += result.convertedTrickScore;

        yield return new WaitForSeconds( 0.3f );

        yield return AnimateElement(m_Coin, result.coins, FormatTrickPoint, total, total + result.convertedCoinScore, duration);
        total += result.convertedCoinScore;

        yield return new WaitForSeconds( 0.3f );
    }

    IEnumerator ScoreAnimationInTrick(Models.Result result, float duration)
    {
        // Trick missions put the trick row first and time second, and the counting follows the
        // same order.
        RelocatePair(m_Points[0], trickPointPair);
        RelocatePair(m_Points[1], timePair);
        RelocatePair(m_Points[2], coinPair);

        m_Time.text = FormatTime(result.time);
        m_TrickPoint.text = FormatTrickPoint(result.trickScore);
        m_Coin.text = FormatCoin(result.coins);

        yield return new WaitForSeconds(0.8f);

        var total = 0;

        yield return AnimateElement(m_TrickPoint, result.trickScore, FormatTrickPoint, total, total + result.convertedTrickScore, duration);
        total += result.convertedTrickScore;

        yield return new WaitForSeconds(0.3f);

        yield return AnimateElement(m_Time, result.time, FormatTime, total, total + result.convertedTimeScore, duration);
        total += result.convertedTimeScore;

        yield return new WaitForSeconds(0.3f);

        yield return AnimateElement(m_Coin, result.coins, FormatTrickPoint, total, total + result.convertedCoinScore, duration);
        total += result.convertedCoinScore;

        yield return new WaitForSeconds(0.3f);
    }

    IEnumerator ScoreAnimationInBoss(Models.Result result, float duration)
    {
        // Boss results show only time, in the middle slot; the trick and coin captions are hidden
        // and their labels stay blank.
        RelocatePair(m_Points[1], timePair);

        m_Time.text = FormatTime(result.time);
        m_TrickPointCaption.enabled = false;
        m_CoinCaption.enabled = false;

        yield return new WaitForSeconds(0.8f);

        var total = 0;

        yield return AnimateElement(m_Time, result.time, FormatTime, total, total + result.convertedTimeScore, duration);
        total += result.convertedTimeScore;

        yield return new WaitForSeconds(0.3f);
    }

    string FormatTime(float p)
    {
        return Runner.UI.ViewModels.ViewModelHelper.FormatTime(p);
    }

    string FormatCoin(float p)
    {
        // Truncates toward zero, so 12.9 shows as 12.
        return ((int)p).ToString();
    }

    string FormatTrickPoint(float p)
    {
        return ((int)p).ToString();
    }
    
    IEnumerator ScoreAnimation(Models.Result result, bool isHighScore, bool unlocked)
    {
        // ランク非表示
        NGUITools.SetActive( m_PanelRank, false );
        // Keeps the rank panel and high-score mark hidden while the scores count.
        if( m_HighScoreSprite != null )
        {
            NGUITools.SetActive( m_HighScoreSprite.gameObject, false );
        }

        // Other mission types, and no result, skip the animation and go straight to showing the
        // result.
        if( result != null ) switch( result.stage.missionType )
        {
            // ClearStage missions use the time-first layout.
            case Models.StageMaster.MissionType.ClearStage:
                yield return StartCoroutine( ScoreAnimationInTimeAttack( result, 1.0f ) );
                break;

            case Models.StageMaster.MissionType.Trick:
                yield return StartCoroutine( ScoreAnimationInTrick( result, 1.0f ) );
                break;

            case Models.StageMaster.MissionType.Boss:
                yield return StartCoroutine( ScoreAnimationInBoss( result, 1.0f ) );
                break;
        }
     
        // ステージクリア・ステージ失敗表示設定
        if( result != null ) m_StageClear.text = App.UI.GetGameMessage( ( result.cleared ) ? Message.Game_msg.STAGE_CLEAR : Message.Game_msg.STAGE_FAILED );


        // ランク表示
        NGUITools.SetActive(m_PanelRank, true);

        if( m_HighScoreSprite != null )
        {
            // The high-score mark appears only after counting, and only when isHighScore is set.
            NGUITools.SetActive( m_HighScoreSprite.gameObject, isHighScore );
        }

        if (unlocked)
        {
            ShowUnlockDialog(result);
        }
	}

    void ShowUnlockDialog(Models.Result result)
    {
        // A ranking id of 0 shows the character-unlock message; any other id shows the frenzy-mode
        // message.
        App.UI.UnlockDialog.text = App.UI.GetGameMessage( (result.stage.rankingId == 0) ? Message.Game_msg.UNLOCK_CHARACTER : Message.Game_msg.CHECK_FRENZY_MODE );
        App.UI.UnlockDialog.Open();
    }


    protected override void OnPushReturnTitle()
    {
        // When the registration dialog opens, OK sends the score and then runs the base
        // return-to-title, while Cancel calls this method again. By then RegisterFlag is set, so
        // that second call goes straight to the base handler.
        if( ShouldOpenRegisterRanking() )
        {
            App.UI.RegisterRanking.SetActionPushOKButton(
                delegate()
                {
                    OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", base.OnPushReturnTitle );
                }
            );

            App.UI.RegisterRanking.SetActionPushCancelButton( OnPushReturnTitle );
        }
        else
        {
            base.OnPushReturnTitle();
        }
    }

    protected override void OnPushStageSelect()
    {
        // Works like OnPushReturnTitle: OK sends the score then runs the base stage select, and
        // Cancel re-enters this method, which now falls through to the base handler.
        if( ShouldOpenRegisterRanking() )
        {
            App.UI.RegisterRanking.SetActionPushOKButton(
                delegate()
                {
                    OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", base.OnPushStageSelect );
                }
            );

            App.UI.RegisterRanking.SetActionPushCancelButton( OnPushStageSelect );
        }
        else
        {
            base.OnPushStageSelect();
        }
    }

    protected override void OnPushRetry()
    {
        // Works the same way for retry: Cancel's second call finds RegisterFlag set and runs the
        // base retry directly.
        if( ShouldOpenRegisterRanking() )
        {
            App.UI.RegisterRanking.SetActionPushOKButton(
                delegate()
                {
                    OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", base.OnPushRetry );
                }
            );

            App.UI.RegisterRanking.SetActionPushCancelButton( OnPushRetry );
        }
        else
        {
            base.OnPushRetry();
        }
    }

    void OnPushRegisterUserNameOK( string func_name, System.Action action )
    {
        // Rebuilds the ranking data now that a name may exist, then sends it for the last result's
        // stage unless the prepared point is the error value; the continuation runs in both cases.
        App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );

        if( SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE )
        {
            App.Ranking.sendData( Models.Result.lastResult.stage.rankingId );
        }

        action();
    }

    bool ShouldOpenRegisterRanking()
    {
        // Returns true at most once, because the first call sets RegisterFlag even when a name
        // already exists; a user who already has a name never sees the dialog.
        if( SaveData.SystemSaveData.RegisterFlag )
        {
            return false;
        }

        SaveData.SystemSaveData.RegisterFlag = true;

        if( !string.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) )
        {
            return false;
        }

        // Clears this screen's ButtonLock, and returning true tells the caller to leave its
        // navigation to the dialog's callbacks.
        App.UI.RegisterRanking.Open();
        ButtonLock = false;
        return true;
    }
}
