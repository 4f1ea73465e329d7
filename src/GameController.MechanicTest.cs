using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public partial class GameController : MonoBehaviour
{
    public void ButtonTestMechanic()
    {
        // _isNext gates the button; presses are ignored until it is set true again.
        if (!_isNext)
        {
            return;
        }

        _isNext = false;

        KnifeList.Clear();
        LoadStageTest();
        // Stopping by name reaches only a routine started by name, so this leaves a running
        // TestHandle alone; the _isNext gate above is what keeps two test routines apart.
        StopCoroutine("TestHandle");
        StartCoroutine(TestHandle());
        LoadInfoStage();
    }

    public void LoadStageTest()
    {
        CountLevel = _listSelect[CurrentStage].DataInfors.Count;
        _dataMonster = _listSelect[CurrentStage].DataInfors[CurrentLevel];

        // One-based index across all stages, e.g. stage 2 with 5 levels and level 3 gives 3 + 1 +
        // 10 = 14.
        CountStageFinish = CurrentLevel + 1 + (CurrentStage * CountLevel);

        PrefabsPoolControl.SpawnPool.DespawnAll();
        PoolManager.Pools[Config.PoolUi].DespawnAll();
        PoolManager.Pools[Config.PoolUiPvp].DespawnAll();

        IsPlaying = true;

        PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxBgNormal, SpawnKnifePoss.position, Quaternion.identity);

    }
}
