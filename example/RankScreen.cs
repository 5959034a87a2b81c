// The ExampleRank screen, built as its Unity scene would be: objects created inactive, fields set
// as the scene sets them, then activated (DESIGN.md, "The start").
using UnityEngine;
using UnityEngine.UI;

public static partial class Screens
{
    public static void BuildExampleRank()
    {
        // MainUIManager first, so XQMoreGame's answer finds the Cover state.
        GameObject main = Root("MainUIManager");
        main.AddComponent<MainUIManager>()._MainUIState = MainUIManager.MainUIState.Cover;

        GameObject uiRoot = Root("UI Root");
        uiRoot.AddComponent<UIRoot>().activeHeight = 640;

        // The banner: a backdrop that closes it, the banner with its rank-up part (rank label,
        // share button) and its post part (sprite, post button).
        PopUpRankBanner banner = Add<PopUpRankBanner>(uiRoot, "PopUpRankBanner");
        banner.m_BoxColliderColse = Add<BoxCollider>(banner.gameObject, "BannerBackdrop");
        banner.m_BoxColliderColse.gameObject.AddComponent<UISprite>();
        banner.m_gameObjectBanner = Child(banner.gameObject, "Banner");
        banner.m_GameObjectRankUp = Child(banner.m_gameObjectBanner, "RankUp");
        banner.m_LabelRank = Add<UILabel>(banner.m_GameObjectRankUp, "LabelRank");
        banner.m_ButtonShare = NguiButton(banner.m_GameObjectRankUp, "ButtonShare");
        banner.m_GameObjectPost = Child(banner.m_gameObjectBanner, "Post");
        banner.m_SpritePost = banner.m_GameObjectPost.AddComponent<UISprite>();
        banner.m_ButtonPost = NguiButton(banner.m_GameObjectPost, "ButtonPost");

        // The cover: list (rows, own line, tabs), my info, warning, and its three buttons.
        PopUpRank_Cover cover = Add<PopUpRank_Cover>(uiRoot, "PopUpRank_Cover");
        PopUpRankList list = cover.m_PopUpRankList = Add<PopUpRankList>(cover.gameObject, "PopUpRankList");
        list.m_Lines = new ALeaderboard[10];
        for (int i = 0; i < list.m_Lines.Length; i++)
            list.m_Lines[i] = Row(list.gameObject, "Row" + i);
        list.m_LineSelf = Row(list.gameObject, "RowSelf");
        list.m_ButtonTabs = new UIButton[4];
        for (int i = 0; i < list.m_ButtonTabs.Length; i++)
            list.m_ButtonTabs[i] = NguiButton(list.gameObject, "Tab" + i);

        PopUpRankMyInfo myInfo = cover.m_PopUpRankMyInfo = Add<PopUpRankMyInfo>(cover.gameObject, "PopUpRankMyInfo");
        myInfo.m_LabelID = Add<UILabel>(myInfo.gameObject, "LabelID");
        myInfo.m_LabelLocation = Add<UILabel>(myInfo.gameObject, "LabelLocation");
        myInfo.m_LabelScore = Add<UILabel>(myInfo.gameObject, "LabelScore");

        PopUpRankWarn warn = cover.m_PopUpRankWarn = Add<PopUpRankWarn>(cover.gameObject, "PopUpRankWarn");
        warn.m_LabelWarn = Add<UILabel>(warn.gameObject, "LabelWarn");

        cover.m_ButtonColse = NguiButton(cover.gameObject, "ButtonClose");
        cover.m_ButtonMyInfo = NguiButton(cover.gameObject, "ButtonMyInfo");
        cover.m_ButtonList = NguiButton(cover.gameObject, "ButtonList");

        // More games: a uGUI button (wired in the scene to XQMoreGame.onClick) with two images.
        GameObject canvas = Root("Canvas");
        XQPlugins.XQMoreGame moreGame = Add<XQPlugins.XQMoreGame>(canvas, "XQMoreGame");
        moreGame.m_ButtonMoreGame = Add<UnityEngine.UI.Button>(moreGame.gameObject, "ButtonMoreGame");
        moreGame.m_ButtonMoreGame.onClick.AddListener(moreGame.onClick);
        moreGame.m_ImageCN = Add<Image>(moreGame.m_ButtonMoreGame.gameObject, "ImageCN");
        moreGame.m_ImageEN = Add<Image>(moreGame.m_ButtonMoreGame.gameObject, "ImageEN");

        GameObject example = Root("ExampleRank");
        example.AddComponent<ExampleRank>();

        foreach (GameObject top in new[] { main, uiRoot, canvas, example })
            top.SetActive(true);

        // An inactive top object: its components wait for activation to Awake.
        GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        T Add<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        // An NGUI button with its label child.
        UIButton NguiButton(GameObject parent, string name)
        {
            UIButton button = Add<UIButton>(parent, name);
            Add<UILabel>(button.gameObject, "Label");
            return button;
        }

        // A list row with the sprites and labels ALeaderboard fills.
        ALeaderboard Row(GameObject parent, string name)
        {
            ALeaderboard row = Add<ALeaderboard>(parent, name);
            GameObject go = row.gameObject;
            row._SpriteBG = Add<UISprite>(go, "SpriteBG");
            row._SpriteIndex = Add<UISprite>(go, "SpriteIndex");
            row._LabelIndex = Add<UILabel>(go, "LabelIndex");
            row._LabelName = Add<UILabel>(go, "LabelName");
            row._LabelScore = Add<UILabel>(go, "LabelScore");
            row._LabelLoc = Add<UILabel>(go, "LabelLoc");
            row._SpriteLoc = Add<UISprite>(go, "SpriteLoc");
            return row;
        }
    }
}
