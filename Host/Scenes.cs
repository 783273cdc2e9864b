using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The game's scenes, laid out as the editor holds them: the objects, their settings, and each
/// button wired to its handler.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Title", Title);
        Engine.RegisterScene("Load", Load);
        Engine.RegisterScene("Game1", Game1);
        Engine.RegisterScene("Mugen", Mugen);
        Engine.RegisterScene("Tengoku", Tengoku);
    }

    static void Title()
    {
        var title = Make<TitleMaster>("TitleMaster", null);
        title.loadCanvas.SetActive(false);
        Label("titleText", title.transform, "点击开始");
        Click(title.transform, "StartButton", title, "OpenGameScene");
    }

    /// <summary>The objects kept across scenes, in the order their Awake needs.</summary>
    static void Load()
    {
        var header = Make<Header>("Header", null);
        var canvas = Make<CommonCanvas>("CommonCanvas", null);
        Make<FadeCanvas>("FadeCanvas", null).fadeImage.SetActive(false);
        var kakin = Make<NewKakinManager>("NewKakinManager", canvas.transform); // kept with the canvas: heaven's video button needs it
        kakin.kakinItemList = new[] { Kakin("crystal10", 10), Kakin("crystal33", 33), Kakin("crystal120", 120), Kakin("crystal333", 333), Kakin("crystal777", 777) };
        kakin.present3 = new PresentItem { syurui = 0, num = 4 };
        kakin.present4 = new PresentItem { syurui = 2, num = 6 };
        CanvasContents(canvas, header, kakin);

        var camera = Obj("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var hero = Obj("Hero", null);
        hero.tag = "Hero";
        var image = Obj("CharaImage", hero.transform);
        image.AddComponent<SpriteRenderer>();
        image.AddComponent<Animator>();
        Box(hero, 0.8f, 0.8f, false);
        hero.AddComponent<Hero>();
        var touch = hero.AddComponent<TouchPoint>();
        touch.mainCamera = camera.GetComponent<Camera>();
        touch.nextPoint = Obj("NextPoint", null);
        Wire(touch);
    }

    static KakinItem Kakin(string id, int amount) { return new KakinItem { productName = id, amount = amount }; }

    static void CanvasContents(CommonCanvas canvas, Header header, NewKakinManager kakin)
    {
        canvas.starRateFrameList = Sprites("frame", 5);
        canvas.bukiImageList = Sprites("buki", 10);
        canvas.bouguImageList = Sprites("bougu", 10);
        canvas.akuseImageList = Sprites("akuse", 10);
        canvas.hatenaSprite = new Sprite { name = "hatena" };
        var prefabs = Obj("Prefabs", canvas.transform, active: false).transform;
        var menu = canvas.menuPanel;
        Click(header.transform, "MenuButton", menu, "Init");

        // Menu
        Click(menu.transform, "StatusButton", menu, "OpenStatusPanel");
        Click(menu.transform, "SoubiButton", menu, "OpenSoubiStatusPanel");
        Click(menu.transform, "MenuCloseButton", menu, "SelfClose");
        var option = Make<OptionPanel>("OptionPanel", canvas.transform);
        var shop = Make<ShopPanel>("ShopPanel", canvas.transform);
        var gatya = Make<GatyaPanel>("GatyaPanel", canvas.transform);
        Click(menu.transform, "OptionButton", option, "Init");
        Click(menu.shopButton, shop, "Init");
        Click(menu.transform, "GatyaButton", gatya, "GatyaPanelInit", 10, false);
        Click(menu.transform, "RareGatyaButton", gatya, "GatyaPanelInit", 10, true);

        // Status points
        var status = menu.statusPanel;
        status.contentList = new StatusPanelContent[5];
        for (int i = 0; i < 5; i++)
        {
            var row = status.contentList[i] = Make<StatusPanelContent>("StatusRow" + i, status.transform);
            Click(row.plusButton, row, "PressPlusButton");
            Click(row.mainasuButton, row, "PressMainasuButton");
            Click(row.halfButton, row, "HalfPlusButton");
            Click(row.allButton, row, "AllPlusButton");
        }
        Click(status.decideButton, status, "PressDecideButton");
        Click(status.transform, "StatusCloseButton", status, "SelfClose");

        // Equipment
        var soubi = menu.soubiStatusPanel;
        Click(soubi.bukiButton, soubi, "OpenBukiPanel");
        Click(soubi.bouguButton, soubi, "OpenBouguPanel");
        soubi.akuseList = new DetailAkuseStatus[5];
        for (int i = 0; i < 5; i++)
        {
            var slot = soubi.akuseList[i] = Make<DetailAkuseStatus>("AkuseSlot" + i, soubi.transform);
            Click(slot, slot, "PressButton");
        }
        soubi.totalStatusTextList = new Text[5];
        for (int i = 0; i < 5; i++) soubi.totalStatusTextList[i] = Label("TotalStatus" + i, soubi.transform, "");
        Click(soubi.petButton, soubi, "OpenPetPanel");
        Click(soubi.transform, "SoubiStatusCloseButton", soubi, "SelfClose");
        SoubiRows(soubi.bukiPanel, "PressSelfBuki", "BukiCloseButton");
        SoubiRows(soubi.bouguPanel, "PressSelfBougu", "BouguCloseButton");
        var akuse = soubi.akusePanel;
        akuse.content = Row<AkuseContent>("AkuseContent", prefabs);
        Click(akuse.content, akuse.content, "PressSelfAkuse");
        Click(akuse.transform, "AkuseCloseButton", akuse, "SelfClose");
        var buy = canvas.soubiBuyPanel;
        Click(buy.buyButton, buy, "PressBuyButton");
        Click(buy.transform, "BuyCloseButton", buy, "SelfClose");

        // Pets
        var pet = canvas.petPanel;
        pet.content = Row<PetContent>("PetContent", prefabs);
        Click(pet.content, pet.content, "PressSelfPet");
        pet.buyButton.transform.SetParent(pet.kakuninPanel.transform);
        Click(pet.buyButton, pet, "DecideButton");
        Click(pet.kakuninPanel.transform, "KakuninCloseButton", pet, "CloseKakuninPanel");
        Click(pet.transform, "PetCloseButton", pet, "SelfClose");

        // Options, shop and gacha
        option.bgmToggle.onValueChanged.AddPersistentListener(option, "ChangeBGM");
        option.seToggle.onValueChanged.AddPersistentListener(option, "ChangeSE");
        Click(option.transform, "AkirameruButton", option, "OpenAkirameruPanel");
        Click(option.akirameruPanel.transform, "GiveUpButton", option, "GameEnd");
        Click(option.akirameruPanel.transform, "AkirameruCloseButton", option, "CloseAkirameruPanel");
        Click(option.transform, "CreditButton", option, "OpenCreditPanel");
        Label("creditText", option.creditPanel.transform, "制作人员名单");
        Click(option.creditPanel.transform, "CreditCloseButton", option, "CloseCreditPanel");
        Click(option.transform, "OptionCloseButton", option, "SelfClose");
        shop.price = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            shop.price[i] = Label("Price" + i, shop.transform, "");
            Click(shop.transform, "KakinButton" + i, kakin, "PressKakin", i);
        }
        Click(shop.transform, "VideoButton", kakin, "showad");
        Click(shop.transform, "ShopCloseButton", shop, "SelfClose");
        gatya.gatyaContentList = new GatyaContent[10];
        for (int i = 0; i < 10; i++)
        {
            var card = gatya.gatyaContentList[i] = Make<GatyaContent>("Card" + i, gatya.transform);
            Click(card, gatya, "PressGatyaButton", i);
            card.gameObject.SetActive(false);
        }
        Click(gatya.closeButton, gatya, "SelfClose");
        gatya.gatyaBigEffect.SetActive(false);
        option.gameObject.SetActive(false);
        shop.gameObject.SetActive(false);
        gatya.gameObject.SetActive(false);

        // Battle
        var battle = canvas.battlePanel;
        battle.bHero.gameObject.AddComponent<Animator>();
        battle.bEnemy.gameObject.AddComponent<Animator>();
        battle.pet.gameObject.AddComponent<Animator>();
        Obj("PetImage", battle.pet.transform).AddComponent<Image>();
        Click(battle.battleStartButton, battle, "BattleStart");
        Click(battle.nigeruButton, battle, "Nigeru");
        var win = Click(battle.battleWin.transform, "WinCloseButton", battle, "SelfClose");
        win.onClick.AddPersistentListener(battle, "PressWinCloseButton");
        Click(battle.battleLose.transform, "HukkatuButton", battle, "Hukkatu");
        Click(battle.battleLose.transform, "LoseCloseButton", battle, "SelfClose");
        battle.textPool.prefab = Make<DamageTextObject>("DamageText", prefabs).gameObject;
        battle.criTextPool.prefab = Make<DamageTextObject>("CriDamageText", prefabs).gameObject;
        battle.hitEffectPool.prefab = Make<HitEffect>("HitEffect", prefabs).gameObject;
        battle.deathEffect.SetActive(false);
        // The drop's image, name and new badge are parts of the drop box, hidden with it on a win without a drop.
        var got = battle.battleWin;
        foreach (var part in new Component[] { got.getImage, got.getImageFrame, got.getName, got.newImageObject.transform }) part.transform.SetParent(got.getObject.transform, false);

        // The other panels
        var girl = canvas.girlPanel;
        girl.content = Row<GirlContent>("GirlContent", prefabs);
        Click(girl.content, girl.content, "PressSelf");
        Click(canvas.gameEndPanel.transform, "TengokuButton", canvas.gameEndPanel, "PressTengokuButton");
        Click(canvas.textPanel.transform, "TextBoxButton", canvas.textPanel, "PressBoxButton");
        Click(canvas.dangerPanel.transform, "DangerCloseButton", canvas.dangerPanel, "SelfClose");
        Click(canvas.tutorialPanel.transform, "TutorialCloseButton", canvas.tutorialPanel, "CloseAnimation");
    }

    /// <summary>The weapon and armour lists keep their rows as children; extra rows are removed by the list.</summary>
    static void SoubiRows(SoubiPanel panel, string handler, string close)
    {
        for (int i = 0; i < 10; i++)
        {
            var row = Row<SoubiContent>("SoubiContent", panel.contentParent);
            Click(row, row, handler);
            panel.content = panel.content ?? row;
        }
        Click(panel.transform, close, panel, "SelfClose");
    }

    static GameMaster Master(int bgm, string mapName, params Vector2[] startPoints)
    {
        var master = Make<GameMaster>("GameMaster", null);
        master.bgmNumber = bgm;
        master.mapName = master.engMapName = master.chuMapName = master.kanMapName = mapName;
        master.startPointList = new StartPoint[startPoints.Length];
        for (int i = 0; i < startPoints.Length; i++)
            master.startPointList[i] = Make<StartPoint>("StartPoint" + i, null, startPoints[i].x, startPoints[i].y);
        master.floorGilrList = new GirlNPC[0];
        return master;
    }

    static T Npc<T>(string name, float x, float y, params string[] talk) where T : NPC
    {
        var go = Obj(name, null, x, y);
        Obj("NPCImage", go.transform).AddComponent<SpriteRenderer>();
        Box(go, 1, 1, false);
        var npc = go.AddComponent<T>();
        Wire(npc);
        npc.npcImageName = "0";
        npc.normalTalkList = talk;
        return npc;
    }

    static T Trigger<T>(string name, float x, float y) where T : Component
    {
        var t = Make<T>(name, null, x, y);
        Box(t.gameObject, 1, 1, true);
        return t;
    }

    static ChangeLine Zone(Transform canvas, string name, float x, float y, int level, int min, int max, int syurui, int num, float dropRate, float rareRate)
    {
        var go = Obj(name, canvas, x, y);
        ((RectTransform)go.transform).sizeDelta = new Vector2(8, 8);
        go.AddComponent<Image>();
        Box(go, 8, 8, true);
        var zone = go.AddComponent<ChangeLine>();
        Wire(zone);
        zone.rareEffectImage.gameObject.SetActive(false);
        zone.rareText.gameObject.SetActive(false);
        zone.level = level;
        zone.minSelectNum = min;
        zone.maxSelectNum = max;
        zone.rareEnemyNum = 3;
        zone.rareRate = rareRate;
        Set(zone, "soubiSyurui", syurui);
        Set(zone, "soubiNum", num);
        Set(zone, "dropRate", dropRate);
        return zone;
    }

    static void Game1()
    {
        var master = Master(1, "始之草原", new Vector2(0, 0), new Vector2(0, -6));
        var lines = Make<LineCanvas>("LineCanvas", null);
        lines.mapRareNumber = 3;
        lines.mapRareRate = 2;
        Zone(lines.transform, "Zone1", 0, 0, 1, 0, 1, 0, 1, 20, -1);
        Zone(lines.transform, "Zone2", 12, 0, 30, 1, 2, 2, 2, 30, 100);

        Npc<NPC>("VillagerNPC", -3, 3, "欢迎来到这片草原。", "点击地面就可以走过去。");
        var girl = Npc<GirlNPC>("GirlNPC", 3, 3, "我们下次再一起冒险吧！");
        Set(girl, "getGirlNumber", 1);
        Set(girl, "maxAppearNum", 100);
        girl.girlTalkList = new[] { "请带我一起去冒险！" };
        master.floorGilrList = new[] { girl };
        var yomei = Npc<YomeiNPC>("YomeiNPC", -3, -3, "泉水已经干涸了。");
        yomei.getTalkList = new[] { "这是寿命之泉。" };
        Npc<JapaneseNPC>("JapaneseNPC", 3, -3, "你好，我是从远方来的旅人。");

        var boss = Make<BossObject>("Boss", null, 6, 6);
        Box(boss.gameObject, 1, 1, false);
        var drop = Trigger<OneDropItem>("CrystalItem", -6, 6);
        drop.amount = 3;
        var tutorial = Trigger<TutorialLine>("TutorialLine", 0, 2);
        tutorial.discString = "点击地面行走。遇敌计数归零时会发生战斗。";
        var exit = Trigger<MoveFloor>("ToMugen", 0, -9);
        exit.nextFloorName = "Mugen";
    }

    static void Mugen()
    {
        Master(2, "无尽之塔", new Vector2(0, 0));
        Make<MugenGameMaster>("MugenGameMaster", null);
        var lines = Make<LineCanvas>("LineCanvas", null);
        var go = Obj("MugenZone", lines.transform);
        ((RectTransform)go.transform).sizeDelta = new Vector2(8, 8);
        go.AddComponent<Image>();
        Box(go, 8, 8, true);
        Obj("RareEffectImage", go.transform, active: false).AddComponent<Image>();
        Obj("Text", go.transform).AddComponent<Text>();
        Obj("RareText", go.transform, active: false).AddComponent<Text>();
        var zone = go.AddComponent<MugenChangeLine>();
        zone.level = 10;
        zone.rareEnemyNum = 3;
        Set(zone, "soubiSyurui", 2);
        Set(zone, "dropRate", 20f);

        var boss = Make<BossObject>("MugenBoss", null, 6, 6);
        Box(boss.gameObject, 1, 1, false);
        boss.bossTableNumber = 1;
        boss.bossRate = 2;
        Set(boss, "isMugen", true);
        var exit = Trigger<MugenMoveFloor>("NextFloor", 0, -9);
        exit.nextFloorName = "Mugen";
    }

    static void Tengoku()
    {
        var tengoku = Make<TengokuCanvas>("TengokuCanvas", null);
        tengoku.mapName = tengoku.engMapName = tengoku.chuMapName = tengoku.kanMapName = "天国";
        var prefabs = Obj("Prefabs", tengoku.transform, active: false).transform;
        Click(tengoku.restartPanel.transform, "GameEndButton", tengoku, "PressGameEnd");
        Click(tengoku.restartPanel.transform, "RestartCloseButton", tengoku, "CloseReStartPanel");
        Click(tengoku.reviewPanel.transform, "ReviewButton", tengoku, "Review");
        Click(tengoku.reviewPanel.transform, "ReviewCloseButton", tengoku, "CloseReviewPanel");
        var kakin = Object.FindObjectOfType<NewKakinManager>();
        Click(tengoku.dougaPanel.transform, "DougaWatchButton", kakin, "showad");
        Click(tengoku.dougaPanel.transform, "DougaCloseButton", tengoku.dougaPanel, "SetActive", false);
        var enemies = tengoku.enemyHeroPanel;
        enemies.content = Row<EnemyHeroContent>("EnemyHeroContent", prefabs);
        Click(enemies.content, enemies.content, "PressButton");
        Click(enemies.transform, "EnemyHeroCloseButton", enemies, "SelfClose");
        var ranking = tengoku.rankingPanel;
        ranking.rankingContent = Row<RankingContent>("RankingContent", prefabs);
        Click(ranking.transform, "RankingCloseButton", ranking, "SelfClose");

        Npc<RankingNPC>("RankingNPC", -3, 3);
        Npc<TaisenNPC>("TaisenNPC", 3, 3, "今天已经对战过了。");
        Npc<DougaNPC>("DougaNPC", 0, 4, "今天的视频已经看过了，明天再来吧。");
        Box(Make<ReStart>("ReStart", null, 0, -4).gameObject, 1, 1, false);
    }
}
