/*
 * Plays a chapter through the InChapter base helpers to test how the camera follows the player and
 * how the pet behaves. Each test moves the player with Put and lets frames pass with Run, then
 * reads the CameraMgr.self position, its wide and deepth values, the Pet.self transform and
 * Time.timeScale. The expected numbers are world coordinates and frame counts traced at 1/30 s per
 * step.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraPetTests : InChapter
    {
        static Vector3 Cam => CameraMgr.self.transform.position;
        /// <summary>
        /// A tolerance of 0.01 absorbs float drift from frame-by-frame smoothing; the message
        /// prints both vectors when the check fails.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

        // Snap on the first frame; ground, air (falls only, within minH..maxH), rope, wall; backgrounds; reference z.
        [Fact]
        public void CameraSnapsAndFollowsThePlayer()
        {
            Vector3 spawned = default;
            // The onSpawn callback records the camera at the moment of spawning, so the snap is
            // checked before any follow frame has run.
            Player p = StartChapter(onSpawn: () => spawned = Cam);
            Near(new Vector3(10, 3, 2), spawned);
            Renderer bg = Find("BG(Clone)").GetComponent<Renderer>(), far = Find("BG(Clone)/Far").GetComponent<Renderer>();
            p.isCollideGround = true;
            // Thirty steps of 1/30 s each, ending at Put(3, 2), move the near background's texture
            // offset to (0.1, 0.05).
            for (int i = 1; i <= 30; i++) Put(i / 10f, i / 15f, seconds: 1 / 30f);
            Near(new Vector2(0.1f, 0.05f), bg.material.mainTextureOffset);
            Assert.True(far.material.mainTextureOffset.x > 0.08f && far.transform.localPosition.y < -0.4f);
            Put(3, 2, seconds: 0.5f);
            Near(new Vector3(10, 5, 5), Cam);
            // With the player held still for 0.5 s the offset must not change, so the backgrounds
            // move only while the player moves.
            Vector2 still = bg.material.mainTextureOffset;
            Run(0.5f);
            Assert.Equal(still, bg.material.mainTextureOffset);

            p.isCollideGround = false;
            Put(4, 0, seconds: 1);
            Near(new Vector3(10, 3, 6), Cam);
            // While in the air, the player rises to 3 and 30 and then falls to -6, and the
            // camera's y ends back at 3.
            Put(5, 3, seconds: 1);
            Put(6, 30);
            Put(7, -6);
            Near(new Vector3(10, 3, 7), Cam);
            p.isOnRope = true;
            Put(8, 1, seconds: 1 / 30f);
            Near(new Vector3(10, 4, 10), Cam);
            p.isOnRope = false;
            p.isCollideWall = true;
            Put(8, 3, seconds: 1 / 30f);
            Near(new Vector3(10, 5, 10), Cam);

            // The reference z goes from 8 to 9 after Put(11) and stays at 9 after Put(10), so it
            // only moves forward.
            Assert.Equal(8, CameraMgr.self.getRefrencePosZ());
            Put(11);
            Assert.Equal(9, CameraMgr.self.getRefrencePosZ());
            Put(10);
            Assert.Equal(9, CameraMgr.self.getRefrencePosZ());
            NoErrors();
        }

        // Dash and JieTi framing, an attack room's edge, cameraNear's slow motion; a shake asked during a shake is dropped;
        // setTarget's unscaled tween; attack and skill depths; the intro camera freezes time for its animation's first pass.
        [Fact]
        public void CameraFramesShakesAndTargets()
        {
            Player p = StartChapter();
            CameraMgr cam = CameraMgr.self;
            float[] wides = new float[3];
            for (int i = 0; i < 3; i++)
            {
                // The states are assigned in the order Dash, JieTi, Run, and each is held for 0.5
                // s before wide is read.
                p.curStateType = new[] { Player.StateEnum.Dash, Player.StateEnum.JieTi, Player.StateEnum.Run }[i];
                Run(0.5f);
                wides[i] = cam.wide;
            }
            Assert.True(wides[0] > 1.1f && wides[1] < 0.01f && wides[2] > 0.7f);

            // Put(51) takes the player to an attack room's edge; within one frame wide rises above
            // its running value and deepth drops below 9.4.
            Put(51, seconds: 1 / 30f);
            Assert.True(cam.wide > wides[2] && cam.deepth < 9.4f);
            Run(0.5f);
            Assert.Equal(0, cam.wide);
            Put(60, seconds: 0.5f);
            Assert.Equal(8, cam.deepth, 2);
            Assert.Equal(60, Cam.z, 3);

            Put(38, seconds: 3);
            float wide = cam.wide;
            // cameraNear drops timeScale to 0.4 and halves wide; by 2.3 s both are back to 1 and
            // the earlier wide.
            cam.cameraNear();
            Run(0.1f);
            Assert.Equal(0.4f, Time.timeScale);
            Assert.Equal(0.5f * wide, cam.wide, 3);
            Run(2.2f);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(wide, cam.wide, 3);

            Data.self.curGameMode = GameMode.Fly;
            float y = Cam.y, top = y;
            cam.shakeScreen();
            Run(1 / 30f);
            cam.shakeScene();
            // top carries over from this loop into the next one; the first shake peaks 0.15 above
            // y and settles back within six frames, because the shakeScene asked one frame after
            // shakeScreen is dropped.
            for (int i = 0; i < 6; i++, top = Mathf.Max(top, Cam.y)) Run(1 / 30f);
            Assert.Equal(y + 0.15f, top, 3);
            Assert.Equal(y, Cam.y, 3);
            cam.shakeScene();
            // A shakeScene asked after the first shake has settled runs on its own: it peaks 0.5
            // above y and ends 0.2 below y after twelve frames.
            for (int i = 0; i < 12; i++, top = Mathf.Max(top, Cam.y)) Run(1 / 30f);
            Assert.Equal(y + 0.5f, top, 3);
            Assert.Equal(y - 0.2f, Cam.y, 3);

            Data.self.curGameMode = GameMode.Run;
            float from = Cam.z;
            // With true, the tween runs while timeScale is 0: after 0.25 s z has moved at least 1
            // and at most to 45, and after another 0.3 s it sits at 46 + wide.
            cam.setTarget(Find("Wall").transform, true);
            Put(3, seconds: 0.25f);
            Assert.Equal(0, Time.timeScale);
            Assert.InRange(Cam.z, from + 1, 45);
            Run(0.3f);
            Assert.Equal(46 + cam.wide, Cam.z, 3);

            cam.setTarget(p.transform, false);
            p.isCollideGround = true;
            cam.setAttackCameraDepth(true);
            Run(1);
            Assert.Equal(8, Cam.x, 2);
            // The skill depth moves the camera to (20, 6, 3 + wide); after it is turned off, x is
            // past 8.5 at 1 s and back at 8 after another 1.5 s.
            cam.SetSkillCameraDepth(true);
            Run(1);
            Near(new Vector3(20, 6, 3 + cam.wide), Cam);
            cam.SetSkillCameraDepth(false);
            Run(1);
            Assert.True(Cam.x > 8.5f);
            Run(1.5f);
            Near(new Vector3(8, 3, 3 + cam.wide), Cam);

            GameObject intro = Find("PlayerCamera");
            intro.SetActive(true);
            // At 0.9 s the intro camera still holds time at 0 at the start point; by 1.1 s it has
            // deactivated itself and time runs at 1 again.
            Run(0.9f);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(Find("StartPoint").transform.position, intro.transform.position);
            Run(0.2f);
            Assert.False(intro.activeSelf);
            Assert.Equal(1, Time.timeScale);
            // This test expects exactly these two entries in the host's error list instead of
            // calling NoErrors.
            Assert.Equal(new[] { "Time.timeScale = 0", "Time.timeScale = 0" }, EngineHost.Errors);
        }

        // Shown, it follows facing the player's way; fly-mode volleys; the skill's 1.5 s paused intro, then normal speed.
        [Fact]
        public void PetFollowsFiresInFlyModeAndCastsItsSkill()
        {
            Player p = StartChapter(2);
            Pet pet = Pet.self;
            Assert.Equal("Pet2(Clone)", pet.name);
            Assert.True(pet.bodyTFs[0].gameObject.activeInHierarchy);
            Put(5, seconds: 1);
            // Facing right, the pet sits at an offset of (1, 1.5, -1) from the body centre; facing
            // left, the z part flips to +1 and its yaw turns to 180.
            Near(p.bodyCenterV3 + new Vector3(1, 1.5f, -1), pet.transform.position);
            p.isLookRight = false;
            Run(1);
            Near(p.bodyCenterV3 + new Vector3(1, 1.5f, 1), pet.transform.position);
            Assert.Equal(180, pet.transform.eulerAngles.y, 2);

            Data.self.curGameMode = GameMode.Fly;
            string shots = "";
            // The increment runs Run after each sample, so the first sample is taken before any
            // frame and the string gets one character per frame: 7 + 6 + 68 + 6 + 3 = 90.
            for (int i = 0; i < 90; i++, Run(1 / 30f)) shots += Shown("Bullet(Clone)");
            // In frames: a bullet 0.2 s after the volley starts, the second 0.2 s later; the next volley 2 s after its end.
            Assert.Equal(new string('0', 7) + new string('1', 6) + new string('2', 68) + new string('3', 6) + "444", shots);

            CameraMgr.self.cameraNear();
            Run(0.1f);
            pet.SetSkill();
            Animator a = pet.GetComponent<Animator>();
            Run(1.4f);
            // At 1.5 s after SetSkill the intro still holds time at 0: the body effect shows, the
            // animator runs on unscaled time with one "0" trigger, and the stop button and skill
            // object are hidden.
            Assert.Equal(0, Time.timeScale);
            Assert.True(pet.bodyEffect.gameObject.activeSelf && a.updateMode == AnimatorUpdateMode.UnscaledTime);
            Assert.False(UiMgr.Self.gamePanel.stopBtn.activeSelf || pet.skill.gameObject.activeSelf);
            Assert.Equal(new[] { "0" }, a.triggers);
            Run(0.2f);
            // By 1.7 s time is back to 1, the effect and unscaled mode are off, and the stop
            // button and skill object show again.
            Assert.Equal(1, Time.timeScale);
            Assert.False(pet.bodyEffect.gameObject.activeSelf || a.updateMode == AnimatorUpdateMode.UnscaledTime);
            Assert.True(UiMgr.Self.gamePanel.stopBtn.activeSelf && pet.skill.gameObject.activeSelf);
            NoErrors();
        }
    }
}
