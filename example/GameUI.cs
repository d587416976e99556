using DranoVel;
using UnityEngine;
using static SceneParts;

/// <summary>
/// Builds the UI of the Game scene: HUD, revive panel, game over panel with the services and
/// setting buttons, guide and reward panel, all wired to UIManager.
/// </summary>
public static class GameUI
{
    public static void Build()
    {
        var ui = Make("UIManager").AddComponent<UIManager>();
        var hud = Make("HUD");
        var revive = Make("RevivePanel");
        var gameOver = Make("GameOverPanel");
        var services = Make("ServicesBtns", gameOver).AddComponent<Animator>();
        var settings = Make("SettingBtns", gameOver).AddComponent<Animator>();
        var guide = Make("Guide");
        var reward = Make("RewardPanel");
        var dailyRewardBtn = Button("DailyRewardBtn", gameOver, ui.DailyRewardBtn);
        Set(ui, "gameplayUI", hud, "distanceTxt", Text("DistanceTxt", hud), "speedTxt", Text("SpeedTxt", hud), "coinsTxt", Text("CoinsTxt", hud),
            "reviveUI", revive, "reviveCoverImg", Make("ReviveCover", revive).AddComponent<UnityEngine.UI.Image>(),
            "gameOverUI", gameOver, "gameNameTxt", Text("GameNameTxt", gameOver, "Endless Runner"), "bestScoreTxt", Text("BestScoreTxt", gameOver),
            "playBtn", Button("PlayBtn", gameOver, ui.PlayBtn), "restartBtn", Button("RestartBtn", gameOver, () => ui.RestartBtn(0.5f)),
            "dailyRewardBtn", dailyRewardBtn.GetComponent<UnityEngine.UI.Button>(), "dailyRewardText", Text("DailyRewardTxt", dailyRewardBtn),
            "soundOnBtn", Button("SoundOnBtn", settings.gameObject, ui.ToggleSound), "soundOffBtn", Button("SoundOffBtn", settings.gameObject, ui.ToggleSound),
            "musicOnBtn", Button("MusicOnBtn", settings.gameObject, ui.ToggleMusic), "musicOffBtn", Button("MusicOffBtn", settings.gameObject, ui.ToggleMusic),
            "Guide", guide, "rewardedCoinsControl", Add<RewardedCoinsController>(reward, "rewardTxt", Text("RewardTxt", reward)),
            "servicesBtns_Show", new AnimationClip { name = "ServicesBtns_Show" }, "servicesBtns_Hide", new AnimationClip { name = "ServicesBtns_Hide" },
            "settingBtns_Show", new AnimationClip { name = "SettingBtns_Show" }, "settingBtns_Hide", new AnimationClip { name = "SettingBtns_Hide" },
            "settingAnim", settings, "servicesAnim", services);
        Button("ReviveBtn", revive, ui.ReviveBtn);
        Button("SkipBtn", revive, ui.SkipBtn);
        Button("CharacterBtn", services.gameObject, ui.CharacterBtn);
        Button("NativeShareBtn", services.gameObject, ui.NativeShareBtn);
        Button("RateAppBtn", services.gameObject, ui.RateAppBtn);
        Button("FacebookShareBtn", services.gameObject, ui.FacebookShareBtn);
        Button("FreeCoinsBtn", services.gameObject, ui.FreeCoinsBtn);
        Button("SettingBtn", services.gameObject, ui.SettingBtn);
        Button("BackBtn", settings.gameObject, ui.BackBtn);
        Button("GuideBtn", guide, () => guide.SetActive(false));
        guide.SetActive(false);
    }
}
