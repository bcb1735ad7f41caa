/*
 * Builds the title canvas under the Game root. Build creates a Canvas with a UiMgr, fills UiMgr's
 * inspector values, then builds each panel with the Wire helpers and stores it on the UiMgr field
 * that the game reads. The order of steps matters: Hud must come before the pick-up panel, which
 * shares its weapon button; Death before Teach, which points at the revive button; role select and
 * the win panel before StrongScreen, which adds buttons to both. Panels passed false start hidden.
 * Pack and Bundle connect purchase buttons to Payment and the pack grants.
 */
using System;
using DoubleGift;
using GamePanel;
using Mall;
using PetSelect;
using RoleSelect;
using Start;
using Strong;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WeaponSelect;
using static Example.Wire;

namespace Example
{
    // The title scene's canvas: UiMgr with its inspector values and every panel the game reaches, the start panel shown.
    public static class TitleUi
    {
        public static void Build(Transform root)
        {
            // The canvas hangs under the Game root, which survives chapter loads, so the UI
            // persists across them.
            Transform c = Ui("Canvas", root).transform;
            UiMgr ui = c.gameObject.AddComponent<UiMgr>();
            Values(ui);
            ui.startPanel = StartScreen(c);
            ui.roleSelectPanel = RoleScreen(c, ui);
            ui.weaponSelectPanel = WeaponScreen(c);
            ui.gamePanel = Hud(c, out WeaponBtn weaponBtn);
            ui.petSelectPanel = PetScreen(c);
            ui.mallCenter = Shop(c);
            ui.deadTop = Death(c);
            // Teach gets the death panel so that its tutorial stages can point at that panel's
            // revive button.
            ui.teachPanel = Teach(c, ui.deadTop.deadPanel);
            ui.doubleGift = Panel<DoubleGift.DoubleGift>("DoubleGift", c, false);
            // The double gift's three offer objects get their scripts and labels here, then start
            // hidden.
            Label(Fill(ui.doubleGift.freeBag0.AddComponent<FreeBag0>()).get, "免费领取");
            Label(Fill(ui.doubleGift.freeBag1.AddComponent<FreeBag1>()).get, "免费领取");
            SmallBag small = Fill(ui.doubleGift.smallBag.AddComponent<SmallBag>());
            Label(small.get, "2元购买特惠礼包");
            Hide(ui.doubleGift.freeBag0, ui.doubleGift.freeBag1, small);
            ui.loadPanel = Panel<LoadPanel>("LoadPanel", c, false);
            ui.loadPanel.TipStrings = new[] { "收集金币可以升级角色", "宠物会跟着主角一起战斗" };
            // The tip text starts on the first of the two tips.
            ui.loadPanel.TipText.text = ui.loadPanel.TipStrings[0];
            ui.tipPanel = Panel<TipPanel>("TipPanel", c, false);
            Label(ui.tipPanel.sure, "确定");
            ui.achievePanel = Achieve(c);
            ui.xcPanel = Bundle<XCPanel>(c, "香橙王者礼包", 7);
            ui.xgPanel = Bundle<XGPanel>(c, "小果土豪礼包", 8);
            ui.wgPanel = Bundle<WGPanel>(c, "神器套装礼包", 23);
            ui.vipPanel = Bundle<VIPPanel>(c, "至尊VIP", 0);
            ui.sgPanel = Panel<SGPanel>("SGPanel", c, false);
            ui.secondSurePanel = Panel<SecondSure>("SecondSure", c, false);
            Label(ui.secondSurePanel.sureBtn, "确定");
            Label(ui.secondSurePanel.closeBtn, "取消");
            ui.panelShowTips = Panel<PanelShowTips>("PanelShowTips", c, false);
            ui.pickUpPanel = Panel<PickUpPanel>("PickUpPanel", c, false);
            // The pick-up panel shares the HUD's weapon button built by Hud above.
            ui.pickUpPanel.weaponBtn = weaponBtn;
            ui.timeLimit = Panel<TimeLimit>("TimeLimit", c, false);
            Label(ui.timeLimit.buy, "购买");
            ui.upSuccessPanel = Panel<UpSuccessPanel>("UpSuccessPanel", c, false);
            // The win panel is a labelled object with no panel script; the HUD's win text is
            // placed under it.
            ui.GameWinPanelTF = Label(Ui("GameWinPanel", c, false), "胜利").transform;
            Under(ui.GameWinPanelTF, ui.gamePanel.winText);
            // Needs roleSelectPanel and GameWinPanelTF, both set above.
            StrongScreen(c, ui);
            ui.dialogue = Panel<Dialogue>("Dialogue", c, false);
            // One hidden head per SpeakerEnum value 0 and 1, each named after its enum value and
            // labelled for the hero or the robot.
            ui.dialogue.dialogheHeadIma = Many(2, i => (RectTransform)Label(Ui(((UiMgr.SpeakerEnum)i).ToString(), ui.dialogue.AllTF, false), i == 0 ? "主角" : "机器人").transform);
            Under(ui.dialogue.AllTF, ui.dialogue.dialogueText);
            // A tap anywhere on the dialogue calls its setHideDialogue.
            Click(ui.dialogue.gameObject, ui.dialogue.setHideDialogue);
            // The policy panel starts shown. It has disagree and agree buttons and links to both
            // terms.
            UserPolicyPanel policy = Panel<UserPolicyPanel>("UserPolicyPanel", c);
            Click(Label(policy.close, "不同意"), policy.OnClose);
            Click(Label(Ui("Agree", policy.transform), "同意"), policy.OnClickAgree);
            Click(Label(Ui("UserTerms", policy.transform), "《用户协议》"), policy.OnClicklegalProvisions);
            Click(Label(Ui("PrivacyTerms", policy.transform), "《隐私保护指引》"), policy.OnClickPolicyDetail);
        }

        // Roles 10 levels, pets 15; one dialogue a chapter.
        static void Values(UiMgr ui)
        {
            ui.uiBgAudioClip = Clip("uiBg");
            ui.uiBackBtnAudioClip = Clip("uiBack");
            ui.gameBgAudioClip = Clip("gameBg");
            ui.upGradeAudioClip = Clip("upGrade");
            ui.SelectAudioClip = Clip("select");
            ui.BagAudioClip = Clip("bag");
            // Clips(name, n) supplies the arrays: three button clips, one per pet (five) and one
            // per role (four).
            ui.uiBtnAudioClip = Clips("uiBtn", 3);
            ui.petAudioClip = Clips("pet", 5);
            ui.roleAudioClip = Clips("role", 4);
            // Four roles, each capped at level 10. Below that, five pet cost rows, each capped at
            // level 15 with a cost cliff of 1.2.
            ui.PlayerProperty = Many(4, i => new UiMgr.PlayerPropertyData { RoleMaxlevel = 10 });
            ui.upPetCost = Many(5, i => new upPetNeedCost { coinBase = 100, coinAddWithLevel = 50, petFoodBase = 2, diamondBase = 20, costCliff = 1.2f, maxLevel = 15 });
            ui.uselessData = Many(4, i => new UiMgr.UselessData());
            UiMgr.WordWithEnum[] Words(string player, string robot) => new[]
            {
                new UiMgr.WordWithEnum { word = player, speaker = UiMgr.SpeakerEnum.Player },
                new UiMgr.WordWithEnum { word = robot, speaker = UiMgr.SpeakerEnum.Robot },
            };
            // One dialogue per chapter (30 in all); every chapter gets the same start, end and
            // boss lines.
            ui.PlayerDialogues = Many(Scenes.ChapterCount, i => new UiMgr.PlayerDialogue
            {
                start = Words("出发！", "小心前面的敌人。"), end = Words("过关了！", "干得漂亮。"), boss = Words("首领来了！", "打败它！"),
            });
        }

        static StartPanel StartScreen(Transform c)
        {
            StartPanel sp = Panel<StartPanel>("StartPanel", c);
            // The start button's label sits on a "Button" child.
            Label(Ui("Button", sp.StartBtn), "开始游戏");
            Ui("Button", sp.btn360);
            Label(sp.SetBtn, "设置");
            Label(sp.CloseBtn, "退出");
            Label(sp.GongGaoPanel, "公告");
            sp.onLineBag = Panel<OnLineBag>("onLineBag", sp.transform, false);
            Label(sp.onLineBag, "离线礼包");
            Label(sp.onLineBag.getRewards, "领取200金币");
            Label(sp.onLineBag.back, "关闭");
            // The activity button starts hidden. Tapping it asks AldeniaManager for the activity
            // page, and the Activity script is added on the same object.
            sp.activity = Click(Label(Ui("activity", sp.transform, false), "活动"), () => AldeniaManager.self.GetActivityPage()).AddComponent<Activity>();
            sp.mail = Panel<Mail>("mail", sp.transform, false);
            // These all start hidden.
            Hide(sp.GongGaoPanel, sp.AboutPanel, sp.HelpPanel, sp.CdKeyPanel, sp.StartBtn, sp.SetBtn, sp.CloseBtn, sp.btn360, sp.mail.tipObj);
            // The tick toggles policy agreement, and Image_Choose is placed under it as its mark.
            Under(Click(Label(Ui("PolicyTick", sp.transform), "我已阅读并同意"), sp.OnClickPolicyChange).transform, sp.Image_Choose);
            Click(Label(Ui("UserTerms", sp.transform), "《用户协议》"), sp.OnClicklegalProvisions);
            Click(Label(Ui("PrivacyTerms", sp.transform), "《隐私保护指引》"), sp.OnClickPolicyDetail);
            // The set button's panel (no script) opens About, Help and the CD key; each of them has a close button.
            GameObject set = Ui("SetPanel", sp.transform, false);
            Click(sp.SetBtn.gameObject, () => set.SetActive(true));
            // Each tuple holds a panel, the name of its opener in the set panel, the opener's
            // title and the panel's body text. For example, the "About" button shows AboutPanel,
            // and AboutPanel's "close" child hides it again.
            foreach ((Transform p, string name, string title, string text) in new[] { (sp.AboutPanel, "About", "关于", "版本 1.0，祝你游戏愉快"),
                (sp.HelpPanel, "Help", "帮助", "收集金币升级角色，宠物会跟着主角一起战斗"), (sp.CdKeyPanel, "CdKey", "兑换码", "请输入兑换码") })
            {
                Click(Label(Ui(name, set.transform), title), () => p.gameObject.SetActive(true));
                // The close button is created under the object returned by labelling the panel
                // with its text.
                Click(Label(Ui("close", Label(p, text).transform), "关闭"), () => p.gameObject.SetActive(false));
            }
            // The set panel's own close hides only the set panel; any About, Help or CD key panel
            // that is open stays open.
            Click(Label(Ui("close", set.transform), "关闭"), () => set.SetActive(false));
            // When editing ends, the typed key goes to AldeniaManager.getCdKey.
            Ui("input", sp.CdKeyPanel).AddComponent<InputField>().onEndEdit.AddListener(key => AldeniaManager.self.getCdKey(key));
            return sp;
        }

        // The top bar: CoinDiamond finds "Coin/ImaBtn" and "Diamond/ImaBtn" (taps open the shop).
        static void TopBar(Transform parent)
        {
            // The child names must stay "Coin" and "Diamond", each with "ImaBtn", because
            // CoinDiamond finds them by path. Each "Num" text becomes the bar's coin or diamond
            // text.
            CoinDiamond bar = Ui("CoinDiamond", parent).AddComponent<CoinDiamond>();
            foreach (string name in new[] { "Coin", "Diamond" })
            {
                Transform t = Ui(name, bar.transform).transform;
                Ui("ImaBtn", t);
                Text text = Ui("Num", t).AddComponent<Text>();
                if (name == "Coin") bar.CoinText = text;
                else bar.DiamondText = text;
            }
        }

        static RoleSelectPanel RoleScreen(Transform c, UiMgr ui)
        {
            RoleSelectPanel rs = Panel<RoleSelectPanel>("RoleSelectPanel", c, false);
            rs.movePlayer = Ui("movePlayer", rs.transform).AddComponent<MovePlayer>();
            // Four role avatars; only Role0 starts shown, since only i == 0 is active.
            rs.movePlayer.roles = Many(4, i => Label(Ui("Role" + i, rs.movePlayer.transform, i == 0), "角色" + (i + 1)));
            rs.bagsCtl = PackBtns(rs.transform);
            // The bundle buttons stand here too: outside the shop they hide once bought.
            BundleBtns(rs.transform);
            Label(rs.startBtn, "出战");
            Label(rs.endlessBtn, "无尽模式");
            Label(rs.closeBtn, "返回");
            // OpenPetSelectPanel(GameObject) takes the screen to go back to, as an inspector handler does.
            Click(Label(Ui("PetBtn", rs.transform), "宠物"), () => ui.petSelectPanel.OpenPetSelectPanel(rs.gameObject));
            TopBar(rs.transform);
            // The TopComponent is labelled for strength.
            Label(Panel<TopComponent>("TopComponent", rs.transform), "体力");
            return rs;
        }

        static WeaponSelectPanel WeaponScreen(Transform c)
        {
            WeaponSelectPanel ws = Panel<WeaponSelectPanel>("WeaponSelectPanel", c, false);
            ws.moveWeapon = Ui("moveWeapon", ws.transform).AddComponent<MoveWeapon>();
            ws.moveWeapon.roleWeapons = Many(4, p => new MoveWeapon.RoleWeapons
            {
                weapons = Many(4, w => Label(Ui("Weapon" + p + w, ws.moveWeapon.transform, p == 0 && w == 0), "武器" + (w + 1))),
            });
            ws.bagsCtl = PackBtns(ws.transform);
            // Roles 0 to 2 get ids 9 + 4p + w, so role 0 has 9–12, role 1 has 13–16 and role 2 has
            // 17–20. Role 3 gets 50–53.
            ws.weaponItemIds = Many(4, p => new WeaponItemId { ItemId = Many(4, w => p < 3 ? 9 + 4 * p + w : 50 + w) });
            Label(ws.closeBtn, "返回");
            return ws;
        }

        // The HUD of a chapter; the weapon button shows once SetPlayerIandWeaponI is called.
        static GamePanel.GamePanel Hud(Transform c, out WeaponBtn weaponBtn)
        {
            GamePanel.GamePanel gp = Panel<GamePanel.GamePanel>("GamePanel", c, false);
            Label(gp.stopBtn, "暂停");
            // The joystick: a drag on its knob; the attack buttons: held from pointer down to pointer up.
            gp.joystickRadius = 100;
            gp.joystickDeadZone = 20;
            // Begin-drag and drag on the knob are routed to GamePanel's joystick handlers.
            On(gp.joystickKnob.gameObject, EventTriggerType.BeginDrag, gp.SetBeginDrag);
            On(gp.joystickKnob.gameObject, EventTriggerType.Drag, gp.SetDrag);
            GameObject runAttack = Label(Ui("runAttackBtn", gp.transform), "跑攻"), attack = Label(Ui("attackBtn", gp.transform), "攻击");
            On(runAttack, EventTriggerType.PointerDown, e => gp.SetRunAttackDown());
            On(runAttack, EventTriggerType.PointerUp, e => gp.SetRunAttackMove());
            On(attack, EventTriggerType.PointerDown, e => gp.SetAttackDown());
            On(attack, EventTriggerType.PointerUp, e => gp.SetAttackMove());
            TopBar(gp.transform);
            // Hidden until shown. It holds one texture per role and weapon, 4 × 4.
            weaponBtn = Panel<WeaponBtn>("WeaponBtn", gp.transform, false);
            weaponBtn.playerWeapons = Many(4, p => new WeaponBtn.PlayerWeapon { weapons = Many(4, w => new Texture("weapon" + p + w)) });
            AutoFight auto = Panel<AutoFight>("AutoFight", gp.transform);
            // AutoFight's two states and its tip are placed under ChildrenTF; each state holds its
            // own button.
            Under(auto.ChildrenTF, auto.NotFight, auto.AlreadyFight, auto.Tip);
            Under(auto.NotFight, Label(auto.notAuto, "自动战斗"));
            Under(auto.AlreadyFight, Label(auto.alreadyAuto, "取消自动"));
            TaskShow task = gp.taskShow = Panel<TaskShow>("TaskShow", gp.transform);
            // Three task lines and three star images; the star sprites are "starGrey" and
            // "starYellow".
            task.taskTexts = Many(3, i => Ui("taskText" + i, task.taskTF).AddComponent<Text>());
            task.threeStars = Many(3, i => Ui("Star" + i, task.taskTF).AddComponent<Image>());
            task.sprites = new[] { new Sprite("starGrey"), new Sprite("starYellow") };
            Under(task.taskTF, task.timeText, task.m, Label(task.colon, ":"), task.s);
            ChapterGoal goal = gp.chapterGoal = Panel<ChapterGoal>("ChapterGoal", gp.transform);
            gp.bossNearDistance = 8;
            Under(goal.allTF, Label(goal.killBoss, "击败首领"), Label(goal.reachEnd, "到达终点"), Label(goal.killEnemy, "击杀敌人"),
                Label(goal.wave, "坚持波数"), Label(goal.limitTimeTF, "限时生存"), goal.goal, goal.m, Label(goal.colon, ":"), goal.s);
            Panel<HeadIma>("HeadIma", gp.transform).headSprite = Many(4, i => new Sprite("head" + i));
            ChuChang entrance = Panel<ChuChang>("ChuChang", gp.transform);
            // Three hidden GuoBao objects, one name texture per role (four), and a delay value of
            // 1.5.
            entrance.guoBaos = Many(3, i => Ui("GuoBao" + i, entrance.transform, false).transform);
            entrance.names = Many(4, i => new Texture("name" + i));
            entrance.yanchishijian = 1.5f;
            // The fly tutorial starts hidden and takes a swipe through its own drag handlers.
            FlyTeach fly = gp.flyTeach = Label(Ui("FlyTeach", gp.transform, false), "滑动屏幕起飞").AddComponent<FlyTeach>();
            On(fly.gameObject, EventTriggerType.BeginDrag, fly.SetBeginDrag);
            On(fly.gameObject, EventTriggerType.Drag, fly.SetDrag);
            return gp;
        }

        static PetSelectPanel PetScreen(Transform c)
        {
            PetSelectPanel ps = Panel<PetSelectPanel>("PetSelectPanel", c, false);
            // One id per pet, 11 to 15.
            ps.PetSdkId = new[] { 11, 12, 13, 14, 15 };
            Label(ps.close, "返回");
            Label(ps.adObj, "看视频领10钻石");
            MidPetCtl mid = ps.midPetCtl = Panel<MidPetCtl>("midPetCtl", ps.transform);
            mid.petAvatar = Many(5, i =>
            {
                // Five pet avatars, only Pet0 shown. Each gets an Animator and an AnimatorAdjust
                // whose IntervalTime is set to 3 through Set.
                GameObject a = Label(Ui("Pet" + i, mid.petFather, i == 0), "宠物" + (i + 1));
                a.AddComponent<Animator>();
                Set(a.AddComponent<AnimatorAdjust>(), "IntervalTime", 3f);
                return a.transform;
            });
            mid.showMove = -300;
            mid.moveTm = 0.3f;
            // Dragging the middle area is routed to MidPetCtl's handlers.
            On(mid.gameObject, EventTriggerType.BeginDrag, mid.SetBeginDrag);
            On(mid.gameObject, EventTriggerType.Drag, mid.SetDrag);
            ps.fight = Panel<Fight>("fight", ps.transform);
            // Both fight states start hidden.
            Hide(Label(ps.fight.alreadFight, "已出战"), Label(ps.fight.GoToFightBtn, "出战"));
            PetProperty pp = ps.petProperty = Panel<PetProperty>("petProperty", ps.transform);
            // Five names and skill descriptions, matching the five pets built in Scenes.Prefabs.
            pp.Names = new[] { "小火龙", "勇者小龙", "小果", "冰晶兽", "雷鸟" };
            pp.skillDscs = Many(5, i => new PetProperty.SkillDsc { passivity = "被动技能" + (i + 1), initiative = "主动技能" + (i + 1) });
            pp.Ranks = Many(5, i => Ui("Rank" + i, pp.transform, false).transform);
            pp.backForthMove = Ui("move", pp.transform).AddComponent<BackForthMove>();
            pp.backForthMove.distance = 50;
            pp.backForthMove.moveTm = 0.1f;
            // The upgrade panel, labelled for "not enough rations", starts hidden.
            ps.upgradepanel = Label(Ui("upgradepanel", ps.transform, false), "口粮不足").AddComponent<upgradePanel>();
            PetCtlBtn btn = Panel<PetCtlBtn>("petCtlBtn", ps.transform);
            Under(btn.SummonTF, Label(btn.unLock, "召唤"), btn.BuyCost);
            // The summon, upgrade and one-key groups each place their button and cost texts under
            // their own transform.
            Under(btn.upLevelTF, Label(btn.upgrade, "升级"), btn.CoinCost, btn.FeedCost);
            Under(btn.OneKeyTF, Label(btn.oneKey, "一键满级"));
            Label(btn.fullLevelTF, "已满级");
            SelectPetImg heads = Ui("selectPetImg", ps.transform).AddComponent<SelectPetImg>();
            heads.TopPosY = 20;
            heads.moveTime = 0.2f;
            // Five head buttons, each with an Img child that holds a hidden "Selected" mark.
            for (int i = 0; i < 5; i++) Ui("Selected", Ui("Img", Ui("Head" + i, heads.transform).AddComponent<Button>().transform).transform, false);
            // The pet pack uses charge id 16 and is granted by PetBagPanel.DataProcess.
            Pack(Panel<PetBagCtl>("petBagCtl", ps.transform).petBag, "宠物礼包", 16, PetBagPanel.DataProcess);
            return ps;
        }

        // Nothing in src opens it: a "get stronger" button on role select and on the win panel shows it, as an inspector handler does.
        static void StrongScreen(Transform c, UiMgr ui)
        {
            StrongPanel sp = Panel<StrongPanel>("StrongPanel", c, false);
            Label(sp.roleUP_tip, "角色可升级");
            Label(sp.weaponUP_tip, "武器可升级");
            Label(sp.petUP_tip, "宠物可升级");
            Label(sp.role, "角色");
            Label(sp.weapon, "武器");
            Label(sp.pet, "宠物");
            Label(sp.close, "关闭");
            // A "StrongBtn" on role select and on the win panel; both open the same StrongPanel.
            foreach (Transform parent in new[] { ui.roleSelectPanel.transform, ui.GameWinPanelTF })
                Click(Label(Ui("StrongBtn", parent), "我要变强"), () => sp.gameObject.SetActive(true));
        }

        static MallCenter Shop(Transform c)
        {
            MallCenter mall = Panel<MallCenter>("MallCenter", c, false);
            Under(mall.leftTF, Label(mall.left, "<"));
            Under(mall.rightTF, Label(mall.right, ">"));
            Label(mall.close, "返回");
            mall.commonGoods = Ui("commonGoods", mall.noamlTF).AddComponent<CommonGoods>();
            // Six ids set by name, followed below by six goods buttons in the same order.
            Set(mall.commonGoods, "SdkIds", new[] { 1, 2, 6, 3, 4, 5 });
            string[] goods = { "5000金币", "30000金币", "变强道具×10", "20钻石", "110钻石", "240钻石" };
            for (int i = 0; i < goods.Length; i++) Label(Ui("Goods" + i, mall.commonGoods.transform).AddComponent<Button>(), goods[i]);
            BundleBtns(mall.noamlTF);
            BigCharge big = Panel<BigCharge>("BigCharge", mall.bigChangeTF);
            // Charge id 29, price 30 and 3888 diamonds, matching the button's label.
            big.sdkId = 29;
            big.price = 30;
            big.diamondNum = 3888;
            Label(big.bigCharge, "30元购买3888钻石");
            return mall;
        }

        // The revive costs 10 diamonds unless free; the offer after a death is tapped on "press".
        static DeadTop Death(Transform c)
        {
            DeadTop top = Panel<DeadTop>("DeadTop", c, false);
            top.DeadAudioClip = Clip("dead");
            DeadPanel dp = top.deadPanel = Panel<DeadPanel>("deadPanel", top.transform, false);
            // The revive label is built from this value, so changing the cost also changes the
            // text.
            dp.reLiveCostDiamond = 10;
            dp.resurgenceClip = Clip("resurgence");
            Bags bags = Panel<Bags>("sg_petbagTF", dp.transform, false);
            // SG_PET_Bags sits on the same object as Bags.
            dp.sg_petbagTF = bags.gameObject.AddComponent<SG_PET_Bags>();
            // The super pack uses id 22 with SGPanel.DataProcess; the pet pack uses id 16 with
            // PetBagPanel.DataProcess.
            Pack(bags.sgbtnTF, "超级大礼包", 22, SGPanel.DataProcess);
            Pack(bags.petbtnTF, "宠物礼包", 16, PetBagPanel.DataProcess);
            Under(Label(dp.fuhuo, "复活"), Label(dp.freeTF, "免费"), Label(dp.diamondTF, dp.reLiveCostDiamond + "钻石"));
            Label(dp.close, "返回");
            Label(dp.strong, "我要变强");
            DeadGift gift = top.deadGift = Panel<DeadGift>("deadGift", top.transform, false);
            // Seven level objects, all hidden.
            gift.levels = Many(7, i => Ui("Level" + i, gift.transform, false));
            GameObject press = Ui("press", gift.transform);
            Under(press.transform, Label(gift.normal, "狂点领取"), gift.down, gift.finger);
            // Pointer down and pointer up on "press" go to the gift's handlers.
            On(press, EventTriggerType.PointerDown, e => gift.PointerDown());
            On(press, EventTriggerType.PointerUp, e => gift.PointerUp());
            return top;
        }

        // The tutorials that the code starts (Dead, Resurgence): one stage each, pointing at the revive button.
        static TeachPanel Teach(Transform c, DeadPanel dp)
        {
            TeachPanel tp = Panel<TeachPanel>("TeachPanel", c, false);
            Under(tp.HandParentRTF, tp.HandRTF);
            // Hand nesting: HandParentRTF holds HandRTF, and HandRTF holds both fingers.
            Under(tp.HandRTF, tp.Upfinger, tp.Downfinger);
            Under(tp.explainTF, tp.explainText);
            GameObject hand = tp.HandRTF.gameObject;
            tp.handDoScale = hand.AddComponent<DoScale>();
            tp.handDoScale.scale = 1.2f;
            tp.handDoScale.speed = 2;
            tp.handDoMoveRectDown = hand.AddComponent<DoMoveRect>();
            tp.handDoMoveRectUp = hand.AddComponent<DoMoveRect>();
            tp.handDoMoveRectDown.distance = -30;
            tp.handDoMoveRectUp.distance = 30;
            tp.handDoMoveRectDown.speed = tp.handDoMoveRectUp.speed = 2;
            // The scale tween and both move tweens start disabled.
            tp.handDoScale.enabled = tp.handDoMoveRectDown.enabled = tp.handDoMoveRectUp.enabled = false;
            // Each stage moves the revive button onto the tutorial background. The death panel is
            // its original parent and the "strong" button its original top, which gives the way
            // back.
            TeachPanel.TeachStage Stage(string explain) => new TeachPanel.TeachStage
            {
                _teachMoves = new[] { new TeachPanel.TeachMove { TeachTF = dp.fuhuo.transform, OriginalParentTF = dp.transform, OriginalTopTF = dp.strong.transform, TargetTopTF = tp.BgRTF } },
                ExplainString = explain, _explainEnum = TeachPanel.ExplainEnum.Bottom,
            };
            // One stage for each tutorial, differing only in the explanation.
            tp.DeadTeachStages = new[] { Stage("本次复活免费，点击复活继续战斗") };
            tp.ResurgenceTeachStages = new[] { Stage("主角昏迷了，点击复活") };
            return tp;
        }

        static AchievePanel Achieve(Transform c)
        {
            AchievePanel ach = Panel<AchievePanel>("AchievePanel", c, false);
            // The panel's waitTime is set to 2.
            ach.waitTime = 2;
            AchievePanel.ItemPro Item(string name, string label)
            {
                // Each item is a hidden labelled object with a "num" text child.
                Transform tf = Label(Ui(name, ach.transform, false), label).transform;
                return new AchievePanel.ItemPro { TF = tf, numTf = Ui("num", tf).AddComponent<Text>().transform };
            }
            AchievePanel.ItemPro[] Items(string name, string label, int n) => Many(n, i => Item(name + i, label + (i + 1)));
            // Item counts: Player 3, Weapon 4 roles × 3, Pet 5, Chips 7, Skins 3, Wings 3; every
            // other entry is a single item.
            ach.achiveItems = new AchievePanel.AchiveItemTF
            {
                Coin = Item("Coin", "金币"), Diamond = Item("Diamond", "钻石"), Player = Items("Player", "角色", 3),
                Weapon = Many(4, p => new AchievePanel.ItemPros { itemPros = Items("Weapon" + p, "武器", 3) }), Strong = Item("Strong", "变强道具"),
                Pet = Items("Pet", "宠物", 5), PetFood = Item("PetFood", "口粮"), Resurgence = Item("Resurgence", "复活"), Strength = Item("Strength", "体力"),
                VIP = Item("VIP", "至尊VIP"), Chips = Items("Chip", "碎片", 7), JueXing = Item("JueXing", "觉醒"), Skins = Items("Skin", "皮肤", 3),
                Wings = Items("Wing", "翅膀", 3), Chapter = Item("Chapter", "关卡"),
            };
            return ach;
        }

        // The two packs of role and weapon select, shown while unbought.
        static BagsContrl PackBtns(Transform parent)
        {
            BagsContrl bags = Panel<BagsContrl>("bagsCtl", parent);
            // Charge ids 28 and 27, each granted by its own panel's DataProcess.
            Pack(bags.CzTF, "超值礼包", 28, CzPanel.DataProcess);
            Pack(bags.ThTF, "特惠礼包", 27, ThPanel.DataProcess);
            return bags;
        }

        // A pack button's onClick: its charge, as DoubleGift.SmallBag buys; on success the pack is granted and the buttons'
        // group is shown anew, its OnEnable showing the unbought ones.
        static void Pack(Transform btn, string text, int sdkId, Action grant) =>
            Click(Label(btn, text), () => Payment.self.SetBuy(sdkId, () =>
            {
                grant();
                UiMgr.Self.PlayAfterBuy();
                // The off-then-on pair makes Unity call OnEnable again; setting an already active
                // object active would not.
                btn.parent.gameObject.SetActive(false);
                btn.parent.gameObject.SetActive(true);
                // The charge is logged with the pack's id and a second value of 0.
                Loger.Logment.self.setCharge(new ChargeLog(sdkId, 0));
            }));

        // The three bundle buttons, their "bought" marks hidden.
        static void BundleBtns(Transform parent) =>
            Hide(Panel<XCBtn>("XCBtn", parent).Buied, Panel<XGBtn>("XGBtn", parent).Buied, Panel<WGBtn>("WGBtn", parent).Buied);

        // A bundle panel with its title, close and buy buttons; sdkId 0 keeps the panel's own.
        static T Bundle<T>(Transform c, string title, int sdkId) where T : Component
        {
            T p = Panel<T>(typeof(T).Name, c, false);
            Label(p, title);
            // SdkId is written by name through Set, and only for positive ids.
            if (sdkId > 0) Set(p, "SdkId", sdkId);
            // The close and buy buttons are found as "close" and "buy" children of the panel.
            Label(p.transform.Find("close"), "关闭");
            Label(p.transform.Find("buy"), "购买");
            return p;
        }
    }
}
