/*
 * Checks that GamePlay, after one frame, turns on only the level at the index a LevelManager holds
 * and fills the player's inventory with that level's keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : SceneTest {
  /// <summary>
  /// The five levels start inactive so only GamePlay's own activation shows, and one frame runs
  /// before returning so its start logic has acted.
  /// </summary>
  static (GamePlay gamePlay, IntractablesManager player) Level(int index) {
    Make<LevelManager>("LevelManager").currentLevelIndex = index;
    var gamePlay = Make<GamePlay>("GamePlay");
    for (var i = 0; i < 5; i++) {
      var level = new GameObject("Level" + i);
      level.SetActive(false);
      gamePlay.levels.Add(level);
    }
    var player = Make<IntractablesManager>("Player");
    gamePlay.Player = player.gameObject;
    Frames(1);
    return (gamePlay, player);
  }

  [Fact]
  public void StartActivatesTheLevelAndGivesItsKeys() {
    var (gamePlay, player) = Level(3);

    Assert.Equal(new[] { false, false, false, true, false }, gamePlay.levels.Select(l => l.activeSelf));
    Assert.Equal(new[] { "PlayerCellDoor", "TunnelDoorKey" }, player.InventryInfo.Inventry);
  }

  [Fact]
  public void LevelZeroGivesNoKeys() {
    // Level zero is active like any other, but the inventory stays empty.
    var (gamePlay, player) = Level(0);

    Assert.True(gamePlay.levels[0].activeSelf);
    Assert.Empty(player.InventryInfo.Inventry);
  }
}
