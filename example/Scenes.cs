/*
 * Builds the content of the non-title scenes and the shared prefabs. Register binds each chapter
 * scene name to Chapter, "Clear" to an empty builder and "AttackEndless" to Endless. Prefabs runs
 * once under the title's inactive prefab root and keeps the Effect object in a static field that
 * Chapter hands to its props and door, so it must run before any chapter is built. Chapters builds
 * the table ChapterMgr reads, and every chapter shares one background prefab. Stage builds what
 * both scene builders need; each builder collects its roots and activates them in one pass at its
 * end.
 */
using System.Collections.Generic;
using UnityEngine;
using static Example.Wire;
using Task = ChapterMgr.Task;
using TaskType = ChapterMgr.TaskType;

namespace Example
{
    // The chapter scenes, "Clear" and "AttackEndless", the prefabs and the chapter table.
    public static class Scenes
    {
        /// <summary>
        /// Five scene names, "Chapter1" to "Chapter5", which the thirty chapters reuse in turn.
        /// </summary>
        public static readonly string[] ChapterScenes = Many(5, i => "Chapter" + (i + 1));
        // As many chapters as Data.saveMissions keeps stars for.
        public const int ChapterCount = 30;
        /// <summary>
        /// Set by Prefabs and read by Chapter; it stays null until Prefabs has run.
        /// </summary>
        static GameObject effect;

        public static void Register()
        {
            foreach (string name in ChapterScenes) EngineHost.RegisterScene(name, Chapter);
            // "Clear" loads as an empty scene.
            EngineHost.RegisterScene("Clear", () => { });
            EngineHost.RegisterScene("AttackEndless", Endless);
        }

        // Under the inactive root: only clones run.
        public static void Prefabs(Transform root, Data d, out GameObject bg)
        {
            effect = Thing("Effect", root, Vector3.zero);
            GameObject bullet = Thing("Bullet", root, Vector3.zero);
            bg = Thing("BG", root, Vector3.zero);
            // The BG root scrolls with the player. Its child Far uses the camera mode and carries
            // its own BgMoveWithCamera with bgMoveY 0.5.
            Bg(bg, BgMoveWithPlayer.moveWithType.withPlayer);
            Bg(Thing("Far", bg.transform, Vector3.zero), BgMoveWithPlayer.moveWithType.withCamera).AddComponent<BgMoveWithCamera>().bgMoveY = 0.5f;
            d.GoldCoinObj = Coin("GoldCoin", root, Vector3.zero, global::Coin.CoinEnum.GoldCoin);
            // The four player prefabs differ only in max HP: 100 + 20 × i gives 100, 120, 140 and
            // 160. Every other value is the same for all four.
            d.players = Many(4, i =>
            {
                // The trigger reaches the body centre, where pulled coins home in.
                Player p = Thing("Player" + i, root, Vector3.zero, "Player", 1, true).AddComponent<Player>();
                p.maxHp = 100 + 20 * i;
                p.bodyHeight = 1;
                p.shieldTm = p.changeBodyTm = p.magnetTm = 5;
                p.bumpTm = 1;
                p.magnetRadius = 6;
                p.convertRadius = 8;
                p.runSpeed = 5;
                p.attackReach = 2;
                p.attackInterval = 0.5f;
                p.comboTm = 1.5f;
                p.attackHurt = 10;
                p.hurtMultiple = 0.4f;
                WeaponEffects w = Thing("Weapon", p.transform, Vector3.zero).AddComponent<WeaponEffects>();
                w.MaterialEffects = new[] { Thing("Glow", w.transform, Vector3.zero).transform };
                w.ParticleEffects = new[] { Thing("Sparks", w.transform, Vector3.zero).transform };
                // The weapon's glow and sparks start hidden.
                Hide(w.MaterialEffects[0], w.ParticleEffects[0]);
                return p;
            });
            // Five pets. Pet i gets id i, passive-skill type (Type)i and clip "petSkill" + i. All
            // of them share the same buffs and the same fly-mode bullet prefab.
            d.pets = Many(5, i =>
            {
                GameObject g = Thing("Pet" + i, root, Vector3.zero);
                g.AddComponent<Animator>();
                Pet p = g.AddComponent<Pet>();
                p.id = i;
                p.skill = Thing("Skill", g.transform, Vector3.zero).AddComponent<Skill>();
                p.bodyTFs = new[] { Thing("Body", g.transform, Vector3.zero).transform };
                p.bodyEffect = Thing("BodyEffect", g.transform, Vector3.zero).transform;
                Hide(p.skill, p.bodyEffect);
                p.buffs = new[] { new Buff { type = Buff.Type.MaxHp, numBase = 20, numAddWithLevel = 5 }, new Buff { type = Buff.Type.Attack, numBase = 5, numAddWithLevel = 1 } };
                p.passiveSkill = new Pet.PassiveSkill { type = (Pet.PassiveSkill.Type)i, baseNum = 1, addNumWithLevel = 0.1f };
                // The fly attack fires the Bullet prefab from two creation points, one above and
                // one below.
                p._flyMode = new Pet.FlyMode { continueTm = 0.2f, continueNum = 2, creatPoints = new[] { Vector3.up, Vector3.down }, bulletObj = bullet };
                p.skillEffectAC = Clip("petSkill" + i);
                p.flyAttackCd = 2;
                return p;
            });
        }

        // Thirty chapters: chapter i takes the scene and the kind of chapter i % 5 (one of each type and a boss one); it
        // costs 100 x (i + 1) coins and 5 strength.
        public static ChapterMgr.Chapter[] Chapters(GameObject bg)
        {
            // One row per value of i % 5. Each row pairs a chapter type with the two tasks that
            // give its stars.
            var kinds = new (ChapterMgr.ChapterType type, Task a, Task b)[]
            {
                (ChapterMgr.ChapterType.Normal, new Task { taskType = TaskType.Blood, leastHp = 30 }, new Task { taskType = TaskType.NoDeaths }),
                (ChapterMgr.ChapterType.KillAssignNumEnemy, new Task { taskType = TaskType.BeAttackTimes, beAttackTimes = 3 }, new Task { taskType = TaskType.DoubleHit, doubleHitTimes = 3 }),
                (ChapterMgr.ChapterType.KillAssignWave, new Task { taskType = TaskType.Blood, leastHp = 50 }, new Task { taskType = TaskType.LimitTime, limitTime = 90 }),
                (ChapterMgr.ChapterType.LimitTime, new Task { taskType = TaskType.NoDeaths }, new Task { taskType = TaskType.BeAttackTimes, beAttackTimes = 5 }),
                (ChapterMgr.ChapterType.Normal, new Task { taskType = TaskType.Blood, leastHp = 20 }, new Task { taskType = TaskType.DoubleHit, doubleHitTimes = 3 }),
            };
            // For example, i = 7 uses scene "Chapter3" and row 2 (KillAssignWave, Blood 50,
            // LimitTime 90), costs 800 coins and is not a boss. i = 9 uses "Chapter5", is a boss
            // and gets the "bossLock" clip.
            return Many(ChapterCount, i => new ChapterMgr.Chapter
            {
                sceneName = ChapterScenes[i % 5], enemyLevelI = i, isBoss = i % 5 == 4, gameBgAudioClip = Clip("chapterBg" + i),
                needCoin = 100 * (i + 1), sweepDiamond = 5, needPowerNum = 5, BG = bg, chapterType = kinds[i % 5].type,
                assignNum = 3, assignWave = 1, limitTime = 60, bossLockClip = i % 5 == 4 ? Clip("bossLock") : null,
                winGains = new[]
                {
                    new ChapterMgr.Chapter.WinGain { thingType = ChapterMgr.Chapter.ThingType.Coin, minNum = 50, maxNum = 100, achiveMultiple = 1 },
                    new ChapterMgr.Chapter.WinGain { thingType = ChapterMgr.Chapter.ThingType.Diamond, minNum = 1, maxNum = 2, isFirstAchive = true, achiveMultiple = 5 },
                },
                missionWithHpMultiples = new[] { 0.2f, 0.5f, 0.8f }, tasks = new[] { kinds[i % 5].a, kinds[i % 5].b },
            });
        }

        /// <summary>
        /// The coin prefab with a trail and the explode radius and height ranges that its Coin
        /// component is given.
        /// </summary>
        static GameObject Coin(string name, Transform parent, Vector3 pos, Coin.CoinEnum kind)
        {
            GameObject g = Thing(name, parent, pos, "Trigger", 0.5f, true);
            g.AddComponent<TrailRenderer>();
            Coin c = g.AddComponent<Coin>();
            c._coinEnum = kind;
            c.coinAC = Clip("coin");
            c.ExplodeRadiusMin = 1;
            c.ExplodeRadiusMax = 3;
            c.ExplodeHighMin = 0.5f;
            c.ExplodeHighMax = 1.5f;
            c.WaitForMoveTm = 0.5f;
            return g;
        }

        // A scrolling background layer: its material's offset follows the player's or the camera's way.
        static GameObject Bg(GameObject g, BgMoveWithPlayer.moveWithType type)
        {
            // Each layer gets its own new Material, so an offset changed on one layer's material
            // does not move the other layer.
            g.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = g.name };
            g.AddComponent<ChangeMaterialOffest>();
            BgMoveWithPlayer b = g.AddComponent<BgMoveWithPlayer>();
            b.moveType = type;
            b.BgMoveZ = 0.1f;
            b.BgMoveY = 0.05f;
            return g;
        }

        // What both scenes hold: the camera framing one attack room (roomStart-roomEnd), the room, the StartPoint and an
        // enemy; the roots to activate once the scene is wired.
        static List<GameObject> Stage(float roomStart, float roomEnd, float enemyZ, int enemyHp, out GameObject start, out Enemy enemy)
        {
            // Room holds the RoomStart and RoomEnd markers, which frame the camera's single room.
            GameObject room = Thing("Room", null, Vector3.zero);
            GameObject g = Thing("Main Camera", null, new Vector3(0, 1, -10));
            // The MainCamera tag is what Unity's Camera.main looks up.
            g.tag = "MainCamera";
            g.AddComponent<Camera>();
            CameraMgr m = g.AddComponent<CameraMgr>();
            m.rooms = new[] { new romArea { start = Thing("RoomStart", room.transform, new Vector3(0, 0, roomStart)).transform, end = Thing("RoomEnd", room.transform, new Vector3(0, 0, roomEnd)).transform } };
            m.heigh = 3;
            m.deepth = 10;
            m.wide = 2;
            m.maxH = 20;
            m.minH = -5;
            m.attckDeepth = 0.8f;
            m.winDeepth = 0.6f;
            m.nearScale = m.wideScale = 0.5f;
            m.skillCamera = Thing("SkillCamera", g.transform, Vector3.zero);
            m.skillCamera.AddComponent<Camera>();
            // The skill camera starts hidden.
            Hide(m.skillCamera);
            start = Thing("StartPoint", null, Vector3.zero);
            enemy = Thing("Enemy", null, new Vector3(0, 0, enemyZ), "Enemy", 0.5f).AddComponent<Enemy>();
            enemy.curHp = enemyHp;
            // The roots are returned rather than activated, so the caller can add its own objects
            // and switch everything on together.
            return new List<GameObject> { g, start, room, enemy.gameObject };
        }

        // Along z from the StartPoint (0): silver coins 3, 5, 7; props Shield 10, Bomb 14 (reaching the spikes at 12 and
        // the enemy at 16), ChangeCoin 20 (converting the enemy at 22, past the bomb's reach), Hp 24, Magnet 28; a door 32,
        // ChangeBody 36, FlyModeP 40 and 48 (fly mode between), a TriggerEffect 44 that moves the wall at 46; a silver
        // coin 30 in the magnet's reach; an attack room 50-70 with spikes at 54 and an enemy at 64 (the boss of a boss
        // chapter), past the bomb's reach; the EndPoint 75; the intro camera (PlayerCamera) on the StartPoint.
        public static void Chapter()
        {
            // Attack room 50 to 70, plus a first enemy at z 16 with 30 hp.
            List<GameObject> roots = Stage(50, 70, 16, 30, out GameObject start, out Enemy enemy);
            // Coins 0 to 2 sit at 3 + 2 × i, which is 3, 5 and 7; coin 3 sits at 30.
            for (int i = 0; i < 4; i++) roots.Add(Coin("Coin" + i, null, new Vector3(0, 0, i < 3 ? 3 + 2 * i : 30), global::Coin.CoinEnum.SilverCoin));
            float[] propZ = { 10, 14, 20, 24, 28 };
            for (int i = 0; i < propZ.Length; i++)
            {
                // Prop i takes PropEnum value i for both its name and its type, so propZ must stay
                // in enum order: index 0 at 10, index 1 at 14, and so on.
                Prop p = Thing("Prop" + (Prop.PropEnum)i, null, new Vector3(0, 0, propZ[i]), "Trigger", 0.5f, true).AddComponent<Prop>();
                p.propEnum = (Prop.PropEnum)i;
                p.effectRadius = 5;
                p.effectObj = effect;
                p.effectAC = Clip("prop" + i);
                roots.Add(p.gameObject);
            }
            // i = 0 gives "Spikes" at 12 and i = 1 gives "Spikes2" at 54; both are tagged
            // DangerProp.
            GameObject[] spikes = Many(2, i => Thing("Spikes" + (i > 0 ? "2" : ""), null, new Vector3(0, 0, i > 0 ? 54 : 12), "Trigger", 0.5f, true));
            foreach (GameObject g in spikes)
            {
                g.tag = "DangerProp";
                g.AddComponent<SceneProp>();
            }
            Enemy roomEnemy = Thing("RoomEnemy", null, new Vector3(0, 0, 64), "Enemy", 0.5f).AddComponent<Enemy>();
            roomEnemy.curHp = 30;
            roomEnemy.isBoss = true;
            Enemy convertEnemy = Thing("ConvertEnemy", null, new Vector3(0, 0, 22), "Enemy", 0.5f).AddComponent<Enemy>();
            convertEnemy.curHp = 30;
            roots.AddRange(spikes);
            // Only the first enemy gets a MaterialFlash. It has one mesh renderer, an empty
            // skinned list and named normal and flash materials.
            MaterialFlash flash = enemy.gameObject.AddComponent<MaterialFlash>();
            flash.myRender = new[] { enemy.gameObject.AddComponent<MeshRenderer>() };
            flash.skinRender = new SkinnedMeshRenderer[0];
            flash.normalMat = new Material { name = "enemy" };
            flash.flashMat = new Material { name = "flash" };
            DoorAtt door = Thing("Door", null, new Vector3(0, 0, 32), "Trigger", 1, true).AddComponent<DoorAtt>();
            door.Cullet = effect;
            door.creatTime = 0.5f;
            door.breakAC = Clip("doorBreak");
            GameObject change = Thing("ChangeBody", null, new Vector3(0, 0, 36), "Trigger", 0.5f, true);
            Thing("Effect", change.transform, Vector3.zero);
            change.AddComponent<ChangeBody>().isShowEffect = true;
            GameObject[] fly = Many(2, i => Thing("FlyModeP" + (i > 0 ? "2" : ""), null, new Vector3(0, 0, i > 0 ? 48 : 40), "Trigger", 0.5f, true));
            foreach (GameObject g in fly) g.AddComponent<FlyModeP>();
            roots.AddRange(fly);
            GameObject wall = Thing("Wall", null, new Vector3(0, 0, 46), "Scene", 1);
            DoMove move = wall.AddComponent<DoMove>();
            move.offset = new Vector3(0, 3, 0);
            move.duration = 1;
            // The wall's DoMove starts disabled; the TriggerEffect at 44, set to Move, targets
            // this wall.
            move.enabled = false;
            TriggerEffect te = Thing("TriggerEffect", null, new Vector3(0, 0, 44), "Trigger", 0.5f, true).AddComponent<TriggerEffect>();
            te.effectTarget = wall;
            te._effectEnum = TriggerEffect.EffectEnum.Move;
            GameObject intro = Thing("PlayerCamera", null, Vector3.zero);
            intro.AddComponent<Camera>();
            // Unscaled time keeps the intro camera's animation running even when Time.timeScale is
            // 0.
            intro.AddComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
            intro.AddComponent<PlayerCamera>().FollowTargetTF = start.transform;
            roots.Add(intro);
            roots.Add(Thing("EndPoint", null, new Vector3(0, 0, 75)));
            roots.AddRange(new[] { roomEnemy.gameObject, convertEnemy.gameObject, door.gameObject, change, wall, te.gameObject });
            // Activation comes last, after every field is set, so each component's Awake sees its
            // values.
            foreach (GameObject g in roots) g.SetActive(true);
        }

        // The attack room: the camera frames it from its start to its end; a second enemy at 25; the player (role 1) at the
        // StartPoint, since the load places none.
        static void Endless()
        {
            // Room 0 to 30 and a first enemy at 15 with 60 hp; the out enemy is not needed here.
            List<GameObject> roots = Stage(0, 30, 15, 60, out GameObject start, out _);
            Enemy second = Thing("Enemy2", null, new Vector3(0, 0, 25), "Enemy", 0.5f).AddComponent<Enemy>();
            second.curHp = 60;
            roots.Add(second.gameObject);
            foreach (GameObject g in roots) g.SetActive(true);
            // The player is a clone of players[0], made after the scene's roots are active. It is
            // read through Data.self, which belongs to the title's root and outlives scene loads.
            Object.Instantiate(Data.self.players[0].gameObject, start.transform.position, Quaternion.identity);
        }
    }
}
