/*
 * Fetches ad recommendations as JSON on start, then downloads each ad's icon and builds a
 * clickable button for it, spaced evenly across the background sprite. The URL and title lists are
 * filled in JSON order before any icon arrives. Each button is named after its position so that
 * OnButtonPressed can look its link back up. A failed request hides the panel, and the materials
 * and textures made for icons are destroyed along with the panel.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

using UnityEngine;

public class UIResultAds : MonoBehaviour
{
    /// <summary>
    /// Button names are this prefix plus the ad index, such as "AdsIcon_2"; OnButtonPressed strips
    /// the prefix to recover 2.
    /// </summary>
    private static readonly string ICON_PREFIX = "AdsIcon_";

    private string m_url;
    private List<string> m_urlList = new List<string>();
    private List<string> m_titleList = new List<string>();
    private bool m_requested = false;
    [SerializeField] private GameObject m_LinkButtonPrefab;
    [SerializeField] private Vector2 m_IconSize;
    [SerializeField] private int m_ShowCount = 3;
    private Transform m_SpriteBg;
    private Shader m_IconShader;
    // The icons' materials and textures, released with the panel.
    private List<Material> m_Materials = new List<Material>();

    private void Start()
    {
        if( m_requested )
        {
            return;
        }

        m_SpriteBg = transform.FindChild( "Sprite (BackGround)" );
        m_IconShader = Shader.Find( "Unlit/Transparent Colored" );
        StartCoroutine( requestJSON() );
    }

    private IEnumerator requestJSON()
    {
        m_url = Property.ApiUrl + "ads/recommendations?lang=" + ApplicationManager.CurrentLangQuery + "&app=" + Property.BundleIdentifier + "&market=" + GameControllerBase.MarketName();
        WWW www = new WWW( m_url );

        // Resumes once the download finishes, whether it succeeded or failed.
        yield return www;

        if( !string.IsNullOrEmpty( www.text ) )
        {
            m_requested = true;
            IDictionary jsonData = (IDictionary)Json.Deserialize( www.text );
        
            // A body that is not JSON, or a missing "ads" key, gives no icons. Each ad needs "url",
            // "title" and "icon" strings.
            if( jsonData != null && jsonData[ "ads" ] != null )
            {
                int index = 0;
                IList ads = (IList)jsonData[ "ads" ];
            
                foreach( IDictionary ad in ads )
                {
                    m_urlList.Add( (string)ad[ "url" ] );
                    m_titleList.Add( (string)ad[ "title" ] );
                    // Icons load in parallel, so buttons may appear in any order, but each one
                    // keeps the index of its ad.
                    StartCoroutine( requestImage( (string)ad[ "icon" ], (string)ad[ "title" ], index, true ) ); // 1st flag indicates New
                    index++;
            
                    // Caps the ads at m_ShowCount: with the default 3, the loop ends right after
                    // the third ad, so a fourth is never read.
                    if( m_ShowCount == index )
                    {
                        break;
                    }
                }
            }
        }

        // A request error deactivates the whole panel, which also stops the coroutines still
        // running on it.
        if( www.error != null )
        {
            gameObject.SetActive( false );
        }
        www.Dispose();
    }

    private IEnumerator requestImage( string iconurl, string title, int index, bool isNew )
    {
        WWW www = new WWW( iconurl );
        
        yield return www;
        
        Texture2D tex = www.texture;
        
        if( tex != null )
        {
            // An 8x8 texture is discarded without making a button.
            if( tex.width == 8 && tex.height == 8 )
            {
                www.Dispose();
                yield break;
            }
            
            GameObject button = Instantiate( m_LinkButtonPrefab ) as GameObject;
            Transform trans = button.transform;
            trans.parent = transform;
            trans.name = ICON_PREFIX + index;
            trans.localScale = m_IconSize;
            // Places icon i at x = -w/2 + (i+1)*w/(m_ShowCount+1), where w is the background's x
            // scale: with w = 600 and 3 icons, the x values are -150, 0 and 150.
            trans.localPosition = new Vector3( m_SpriteBg.localScale.x * -0.5f + ( index + 1 ) * m_SpriteBg.localScale.x/( m_ShowCount + 1 ), 0, -1 );

            Material material = new Material( m_IconShader );
            material.mainTexture = tex;
            button.GetComponent<UITexture>().material = material;
            m_Materials.Add( material );
            button.GetComponentInChildren<TextMesh>().text = title;
            
            TweenScale tweenScale = button.GetComponent<TweenScale>();
            tweenScale.duration = 1.0f;
            tweenScale.from = m_IconSize;
            tweenScale.to = m_IconSize * 1.05f;
            // Plays the scale tween between the icon size and 5% larger over one second.
            tweenScale.Play( true );

            UIButtonMessage buttonMessage = button.GetComponent<UIButtonMessage>();
            if (buttonMessage != null) {
                // Routes click messages to this panel, and only when the prefab has a
                // UIButtonMessage.
                buttonMessage.target = this.gameObject;
                buttonMessage.trigger = UIButtonMessage.Trigger.OnClick;
            }
        }
        
        www.Dispose();   
    }

    private void OnDestroy()
    {
        foreach( Material material in m_Materials )
        {
            // Destroys the downloaded textures along with the materials that use them.
            Destroy( material.mainTexture );
            Destroy( material );
        }
    }

	public void OnButtonPressed(GameObject Icon) {
		// Parses the index from the icon name; it indexes both lists, which were filled before the
		// icon was requested.
		int index = int.Parse(Icon.name.Replace(ICON_PREFIX, string.Empty));
		Application.OpenURL(m_urlList[index]);
		Native.TrackPageView( "/result_ad/" + m_titleList[index] );
	}

}
