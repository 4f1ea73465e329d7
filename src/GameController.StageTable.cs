/*
 * Chooses a mechanic text, a knife count and an obstacle type for the stage that the
 * finished-stage count points at, then spawns that stage's monster and prepares its hit effects. A
 * single coroutine does this in order. First a stage table picks the mechanic from that stage's
 * Mechanic list and fills _dataMonster.CountKnife and _dataMonster.TypeObs. Then the three values
 * are written to debug labels. Stages divisible by 5 play a boss intro and wait 1.5 seconds. Boss
 * stages spawn a prefab chosen by the mechanic's tier code, and other stages spawn
 * _dataMonster.Monster. Finally the spawned monster receives the mechanic and obstacle type, its
 * skin name selects the hit and break effects, and the stage label shows a name looked up by
 * _dataMonster.IdKnifeActive.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;
using System.Linq;
using System;
public partial class GameController : MonoBehaviour
{
     /// <summary>
     /// This is an iterator, so it must be run with StartCoroutine. Calling it directly only builds
     /// the enumerator, and none of the body runs. It yields at most once, and only on stages
     /// divisible by 5, so on every other stage the whole body finishes in the first step. Besides
     /// the _dataMonster fields it writes MonsterPossition, _hitAudioClip, EffectHit,
     /// EffectHitBreak and the stage label text. On stages with a boss intro it also writes ExpBoss
     /// and BossDefeat. CountStageFinish is read once at the start, so a change to it during the
     /// wait does not affect this call.
     /// </summary>
     IEnumerator Normal_LoadObsAndCountKnife()
    {
        // This is the default if no branch assigns a mechanic. Every branch below does assign one,
        // so the value matters only for the later Contains checks when a list entry is itself
        // Mechanic1[0]. Mechanic1 must hold at least one entry.
        string mechanic = Mechanic1[0];
        // The stage is the finished-stage count taken modulo 100, so the whole table repeats every
        // 100 stages. For a non-negative count it lies in 0..99. That means the stage == 100 tests
        // below can never match, and every hundredth stage arrives here as 0. For example, 205
        // finished stages gives stage 5, and 300 gives stage 0.
        int stage = CountStageFinish % 100;
        // Stage 1 is the plainest case. It draws a uniform mechanic from Mechanic1 and always sets
        // 8 knives with obstacle type 0. Leading-zero numbers such as 00, 08 and 09 in this method
        // are ordinary decimal literals, because C# has no octal form. So 08 is eight and 09 is
        // nine, and writing 03 or 3 gives the same value.
        if (stage == 1)
        {
            // Random.Range with two ints returns a value from the first argument up to the second
            // minus one, each equally likely. Range(0, Count) is therefore a uniform index. With
            // five entries, each entry has a 20% chance of being drawn at stage 1.
            mechanic = Mechanic1[UnityEngine.Random.Range(0, Mechanic1.Count)];
            // The knife count here does not depend on which Mechanic1 entry was drawn. Adding or
            // reordering entries in Mechanic1 changes only the mechanic text sent to the debug
            // label and to InitData.
            _dataMonster.CountKnife = 8;
            _dataMonster.TypeObs = 00;
        }
        else if (stage == 2)
        {
            // Stage 2 also draws uniformly, here from Mechanic2. Nothing below looks at the drawn
            // text: every Mechanic2 entry gets the same 8 knives and the same obstacle pool.
            mechanic = Mechanic2[UnityEngine.Random.Range(0, Mechanic2.Count)];
            _dataMonster.CountKnife = 8;
            // A three-entry pool drawn with Range(0, 3), so types 0, 3 and 19 each come up one
            // time in three. The draw is independent of the mechanic picked above.
            var listType = new List<int>()
                {00,03,19};
            _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
        }
        else if (stage == 3)
        {
            // Stage 3 draws from Mechanic3 and raises the fixed knife count to 10, two more than
            // stages 1 and 2. The knife count ignores the mechanic text.
            mechanic = Mechanic3[UnityEngine.Random.Range(0, Mechanic3.Count)];
            _dataMonster.CountKnife = 10;
            // Five obstacle types, each drawn with a 20% chance. Types 0 and 3 also appear in
            // stage 2's pool, so those two types can appear on either stage.
            var listType = new List<int>()
                {00,03,02,14,15};
            _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
        }
        else if (stage == 4)
        {
            // Random.Range with int arguments excludes the maximum, so Range(0, 100) yields 0..99
            // and "< 80" holds 80% of the time.
            if (UnityEngine.Random.Range(0, 100) < 80)
            {
                // The 80% draw picks index 0 or 1. The other 20% picks from index 2 up to the end.
                // Mechanic4 therefore needs at least three entries, or Range(2, Count) returns 2
                // and the index fails.
                mechanic = Mechanic4[UnityEngine.Random.Range(0,2)];
            }
            else
            {
                // Range(2, Count) excludes Count, so with five entries it returns 2, 3 or 4. Each
                // of those entries gets a third of the 20%, about 6.7% of all stage 4 draws.
                mechanic = Mechanic4[UnityEngine.Random.Range(2, Mechanic4.Count)];
            }
            // Stage 4 gives 8 knives to every Mechanic4 entry, whether the mechanic came from the
            // 80% part of the list or the 20% part.
            _dataMonster.CountKnife = 8;
            var listType = new List<int>()
                {06,22};
            // Types 6 and 22 each come up half the time, drawn separately from the mechanic. A
            // stage 4 monster can therefore pair any mechanic with either type.
            _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
        }
        else if (stage == 5)
        {
            // Weighting: 70% × 90% = 63% go to index 0 or 1, and 70% × 10% = 7% to index 2. Then
            // 30% × 90% = 27% go to index 3..5, and 3% to index 6 or later. Mechanic5 needs at
            // least seven entries.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                // This inner test uses a fresh Random.Range call, independent of the outer one.
                // That independence is why the outer 70% and the inner 90% multiply to give 63%.
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Range(0, 2) returns 0 or 1, so each of the first two entries gets half of
                    // the 63% band, 31.5% of all stage 5 draws.
                    mechanic = Mechanic5[UnityEngine.Random.Range(0, 2)];
                }
                else
                {
                    // A fixed index. Entry 2 is reached only through this 7% path, so it is the
                    // rarest entry in the lower half of the list.
                    mechanic = Mechanic5[2];
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Range(3, 6) returns 3, 4 or 5. Each of those entries gets a third of 27%, so
                    // 9% of all stage 5 draws.
                    mechanic = Mechanic5[UnityEngine.Random.Range(3, 6)];
                }
                else
                {
                    // Every entry from index 6 to the end shares the last 3%. For example, with
                    // eight entries, indices 6 and 7 each get 1.5%. With exactly seven entries,
                    // index 6 takes the whole 3%.
                    mechanic = Mechanic5[UnityEngine.Random.Range(6, Mechanic5.Count)];
                }
            }
            // The tests check substrings in order, so a mechanic containing "E" is handled here
            // even if it also contains "M" or "H". Keep that precedence in mind when naming new
            // mechanics.
            if (mechanic.Contains("E"))
            {
                // An "E" mechanic that contains none of E1, E2 or E3 assigns no knife count here.
                // CountKnife keeps the value it had before this call.
                if (mechanic.Contains("E1") || mechanic.Contains("E2"))
                {
                    // E1 and E2 mechanics get 12 or 15 knives with even odds. The knife draw is
                    // separate from the obstacle draw below, so all six knife-and-type pairs are
                    // equally likely.
                    var listKnife = new List<int>()
                    {12,15};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                }
                else if (mechanic.Contains("E3"))
                {
                    // E3 always gets 15 knives. A text containing both E1 and E3 never reaches
                    // this line, because the E1-or-E2 test above is checked first.
                    _dataMonster.CountKnife = 15;
                }
                // The obstacle type is drawn for every "E" mechanic, whichever knife count was
                // chosen above.
                var listType = new List<int>()
                    {00,19,22};
                // Each of the three types is drawn one time in three. This line runs for every E
                // mechanic, including one that set no knife count above.
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("M"))
            {
                // An M mechanic gets 1, 2, 3 or 8 knives, each with a 25% chance. These are the
                // smallest knife counts anywhere in the stage table.
                var listKnife = new List<int>()
                {01,02,03,08};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                // The obstacle type is fixed at 0 for every M mechanic at stage 5, so only the
                // knife count varies in this branch.
                _dataMonster.TypeObs = 00;
            }
            else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
            {
                // H1 and H2 share one fixed pair, 6 knives with type 23. Because E and M are
                // tested first, an H text that also contains an E or an M never reaches this
                // branch.
                _dataMonster.CountKnife = 6;
                _dataMonster.TypeObs = 23;
            }
            else
            {
                // This is the fallback for a mechanic with none of the E, M, H1 or H2 codes.
                _dataMonster.CountKnife = 1;
                // A single knife with type 0 is the smallest setup at stage 5. The repeat boss
                // stages 35, 65 and 95 use the same pair in their own fallback.
                _dataMonster.TypeObs = 00;
            }
        }
        else if (stage == 6)
        {
            // This gives 80% for index 0 or 1 and 20% for the fixed index 2. Mechanic6 needs at
            // least three entries.
            if (UnityEngine.Random.Range(0, 100) < 80)
            {
                // Range(0, 2) gives index 0 or 1, so each entry gets 40% of all stage 6 draws.
                mechanic = Mechanic6[UnityEngine.Random.Range(0, 2)];
            }
            else
            {
                // Entry 2 takes the remaining 20%. Entries past index 2 are never chosen at stage
                // 6, however long Mechanic6 is.
                mechanic = Mechanic6[2];
            }
            // Stage 6 uses one fixed setup whatever the mechanic: 9 knives with type 7. Changing
            // Mechanic6 therefore changes only the mechanic text, not the difficulty values.
            _dataMonster.CountKnife = 9;
            _dataMonster.TypeObs = 07;
        }
        else if (stage == 7)
        {
            // Stages 7, 8 and 9 each draw uniformly from their own list and apply a fixed knife
            // count and type. None of them tests the mechanic text.
            mechanic = Mechanic7[UnityEngine.Random.Range(0, Mechanic7.Count)];
            // Stage 7 uses 10 knives with type 2 for every Mechanic7 entry.
            _dataMonster.CountKnife = 10;
            _dataMonster.TypeObs = 02;
        }
        else if (stage == 8)
        {
            // Stage 8 draws uniformly from Mechanic8.
            mechanic = Mechanic8[UnityEngine.Random.Range(0, Mechanic8.Count)];
            // Stage 8 uses 8 knives with type 6 for every entry. This is the same pair used by the
            // fallbacks of stages 11, 12 and 13.
            _dataMonster.CountKnife = 8;
            _dataMonster.TypeObs = 06;
        }
        else if (stage == 9)
        {
            // Stage 9 draws uniformly from Mechanic9.
            mechanic = Mechanic9[UnityEngine.Random.Range(0, Mechanic9.Count)];
            // Stage 9 uses 10 knives with type 15 for every entry.
            _dataMonster.CountKnife = 10;
            _dataMonster.TypeObs = 15;
        }
        else if (stage == 10)
        { 
            // The split is 63% for index 0 or 1, 7% for index 2, 27% for index 3..5, and 3% for
            // index 6 or later. Mechanic10 needs at least seven entries.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                // This is a fresh inner draw, as at stage 5. Indices 0 and 1 each receive 31.5% of
                // all stage 10 draws.
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    mechanic = Mechanic10[UnityEngine.Random.Range(0, 2)];
                }
                else
                {
                    // Entry 2 is reached only by this 7% path.
                    mechanic = Mechanic10[2];
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Range(3, 6) returns 3, 4 or 5, each 9% of stage 10 draws.
                    mechanic = Mechanic10[UnityEngine.Random.Range(3, 6)];
                }
                else
                {
                    // Indices 6 to Count - 1 share 3%. With seven entries, index 6 alone has it.
                    mechanic = Mechanic10[UnityEngine.Random.Range(6, Mechanic10.Count)];
                }
            }

            // Unlike stage 5, every E path below assigns both a knife count and a type, so no
            // value from an earlier call survives this branch.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1") || mechanic.Contains("E2"))
                {
                    // E1 and E2 get a fixed 12 knives with type 3. No random draw is involved in
                    // this branch.
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 03;
                }
                else
                {
                    // Each 50% draw pairs a knife count with an obstacle type: 12 knives with type
                    // 2, or 9 knives with type 7.
                    if (UnityEngine.Random.Range(0, 100) < 50)
                    {
                        // Draws 0..49 take this pair and 50..99 take the other, so each pair has
                        // exactly a 50% chance. For example, a draw of 49 gives 12 knives with
                        // type 2, and a draw of 50 gives 9 knives with type 7.
                        _dataMonster.CountKnife = 12;
                        _dataMonster.TypeObs = 02;
                    }
                    else
                    {
                        _dataMonster.CountKnife = 9;
                        _dataMonster.TypeObs = 07;
                    }
                }
            }
            else if (mechanic.Contains("M"))
            {
                // An "M" mechanic without the M1 or M2 codes gets the largest knife count, 20.
                if (mechanic.Contains("M1") || mechanic.Contains("M2"))
                {
                    // M1 and M2 share 12 knives with type 2. The final else of this stage assigns
                    // the same pair.
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 02;
                }
                else
                {
                    // This pair, 20 knives with type 0, applies to any M text without M1 or M2,
                    // for example one that contains only M3.
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 00;
                }
            }
            else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
            {
                // H1 or H2 gives 15 knives with type 0. The test is reached only when the text has
                // no E and no M.
                _dataMonster.CountKnife = 15;
                _dataMonster.TypeObs = 00;
            }
            else
            {
                // Any text without E, M, H1 or H2 gets 12 knives with type 2, the same pair as the
                // M1 and M2 path.
                _dataMonster.CountKnife = 12;
                _dataMonster.TypeObs = 02;
            }
        }
        else if (stage == 11)
        {
            // This gives 95% for indices 0..4 and 5% for index 5, so Mechanic11 needs at least six
            // entries. The branches below match on the S11 codes in the text, not on the index.
            if (UnityEngine.Random.Range(0, 100) < 95)
            {
                // Range(0, 5) returns 0 to 4, so each of the first five entries gets 19% of stage
                // 11 draws.
                mechanic = Mechanic11[UnityEngine.Random.Range(0, 5)];
            }
            else
            {
                // Entry 5 takes the other 5%. Entries past index 5 are never drawn at stage 11.
                mechanic = Mechanic11[5];
            }

            // Each matched code picks its own knife count and obstacle pool. Any Mechanic11 text
            // without the A, B, C, D or G codes falls to the last branch.
            if (mechanic.Contains("S11A") || mechanic.Contains("S11B"))
            {
                // S11A and S11B give 12 knives with type 0 or 3 at even odds.
                _dataMonster.CountKnife = 12;
                var listType = new List<int>()
                    {00,03};
                // The type draw is independent of which of the two codes matched, so S11A and S11B
                // behave identically.
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("S11C"))
            {
                // The knife count is 9 or 10 with equal odds, drawn independently of the obstacle
                // type.
                _dataMonster.CountKnife = (UnityEngine.Random.Range(0, 100) < 50) ? 9 : 10;
                // All 17 types in this pool are distinct, so each has a 1/17 chance, about 5.9%.
                // With two knife counts, each knife-and-type pair has 1/34.
                var listType = new List<int>()
                    {00,03,01,02,09,10,11,14,19,06,15,22,25,07,13,16,24};
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("S11D"))
            {
                // S11D gives a fixed 9 knives with one of nine types, each one ninth.
                _dataMonster.CountKnife = 9;
                var listType = new List<int>()
                    {01,02,09,10,11,14,19,03,00};
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("S11G"))
            {
                // S11G gives a fixed 10 knives. The type list below has only one entry.
                _dataMonster.CountKnife = 10;
                var listType = new List<int>()
                    {03};
                // This one-element list always gives type 3. The draw only keeps the same shape as
                // the other branches.
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback is 8 knives with type 6, the same pair used by stage 8 and by the
                // stage 12 and 13 fallbacks.
                _dataMonster.CountKnife = 8;
                _dataMonster.TypeObs = 06;
            }
        }
        else if (stage == 12)
        {
            // From stage 12 onward, single letters are tested with Contains in the order written.
            // A mechanic text containing several of these letters takes the first branch that
            // matches. Any other letter in the name, such as a stage prefix, counts too.
            mechanic = Mechanic12[UnityEngine.Random.Range(0, Mechanic12.Count)];
            // string.Contains with a string argument is an ordinal, case-sensitive match. A
            // lowercase a or b in the mechanic text therefore does not select this branch, and
            // only uppercase letters count.
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // Eight or nine knives, each with a 50% chance.
                var listKnife = new List<int>()
                {08,09};
                var listType = new List<int>()
                {06,24};
                // The knife count and obstacle type are drawn independently, so all 2 × 2
                // combinations can occur.
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                // With both draws at 50%, each of the four knife-and-type pairs has a 25% chance,
                // for example 9 knives with type 24.
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // With single-entry lists, Range(0, 1) always returns 0. C therefore gives 10
                // knives with type 25 every time.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives a fixed 8 knives with type 6, the same pair as the stage 12 fallback.
                var listKnife = new List<int>()
                {08};
                var listType = new List<int>()
                {06};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives a fixed 10 knives with type 2.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {02};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives a fixed 9 knives with type 25. C and G use the same type, but their
                // knife counts differ.
                var listKnife = new List<int>()
                {09};
                var listType = new List<int>()
                {25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 13 knives, the largest count at stage 12, with type 25.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // This is reached when the text contains none of the letters A to G. It gives 8
                // knives with type 6.
                _dataMonster.CountKnife = 8;
                _dataMonster.TypeObs = 06;
            }
        }
        else if (stage == 13)
        {
            // Stage 13 keeps stage 12's letter order: A or B first, then C through G. Only the
            // pools differ.
            mechanic = Mechanic13[UnityEngine.Random.Range(0, Mechanic13.Count)];
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // Eleven or ten knives, each half the time. The type pool is chosen only after
                // this draw.
                var listKnife = new List<int>()
                {11,10};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                var listType = new List<int>();
                // The obstacle pool depends on the knife count just drawn. Eleven knives use one
                // set of obstacle types, and ten knives use another.
                if (_dataMonster.CountKnife == 11)
                {
                    // Eleven knives pick one of these four types. Each pair therefore has 1/2 ×
                    // 1/4 = 1/8 of all A-or-B draws.
                    listType = new List<int>()
                {15,06,22,25};
                }
                else
                {
                    // Ten knives pick one of these three types. Type 24, for example, has 1/2 ×
                    // 1/3 = 1/6 of A-or-B draws. A type in one pool never appears with the other
                    // knife count.
                    listType = new List<int>()
                {24,16,07};
                }
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives a fixed 11 knives with one of seven types, each 1/7.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {02,01,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives a fixed 9 knives with one of four types, each 25%.
                var listKnife = new List<int>()
                {09};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 14 knives, the most at stage 13, with type 3, 1 or 2 at a third each.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,01,02};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F uses the same 11 knives as C. Its pool adds a second 2 to C's seven types,
                // which raises the chance of type 2.
                var listKnife = new List<int>()
                {11};
                // Type 2 appears twice in this pool, so it is drawn with 2/8 odds while the other
                // entries get 1/8.
                var listType = new List<int>()
                {02,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 14 knives with type 3 or 0 at even odds.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // Any text without the letters A to G gets 8 knives with type 6.
                _dataMonster.CountKnife = 8;
                _dataMonster.TypeObs = 06;
            }
        }
        else if (stage == 14)
        {
            // Stage 14 still tests A or B as one branch. Separate A and B branches begin only at
            // stage 21.
            mechanic = Mechanic14[UnityEngine.Random.Range(0, Mechanic14.Count)];
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // Fourteen or ten knives with even odds. The type pool below depends on which
                // count was drawn.
                var listKnife = new List<int>()
                {14,10};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                var listType = new List<int>();
                // Fourteen knives always get type 0. Ten knives draw from the wider pool below.
                if (_dataMonster.CountKnife == 14)
                {
                    // Overall, type 0 appears in exactly half of the A-or-B draws, and always with
                    // 14 knives.
                    listType = new List<int>()
                {00};
                }
                else
                {
                    // With 10 knives, each of these seven types has 1/7, so 1/14 of all A-or-B
                    // draws.
                    listType = new List<int>()
                {14,01,02,09,10,11,19};
                }
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C and D assign the same setup: 10 knives and the full 17-type pool. A change to
                // one branch alone makes the two letters differ.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // Same 10 knives and 17-type pool as C.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives a fixed 11 knives with a 13-type pool, each type 1/13.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F uses E's 13-type pool but only 9 knives.
                var listKnife = new List<int>()
                {09};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 10 knives with one of eight types, each 1/8.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // This fallback gives 14 knives with type 3 or 0, unlike the 8-knife fallbacks of
                // stages 12 and 13.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 15)
        {
            // This gives 63% for index 0 or 1, 7% for index 2, 27% for index 3 or 4, and 3% for
            // index 5 or later. Mechanic15 needs at least six entries.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                // Same two-level split as stage 5, but the upper bands use narrower ranges, so the
                // indices move down by one.
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Index 0 or 1, 31.5% each.
                    mechanic = Mechanic15[UnityEngine.Random.Range(0, 2)];
                }
                else
                {
                    // Entry 2 only, 7% of stage 15 draws.
                    mechanic = Mechanic15[2];
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Range(3, 5) returns 3 or 4, each 13.5% of stage 15 draws.
                    mechanic = Mechanic15[UnityEngine.Random.Range(3, 5)];
                }
                else
                {
                    // Indices 5 to the end share 3%. With exactly six entries, index 5 alone has
                    // it.
                    mechanic = Mechanic15[UnityEngine.Random.Range(5, Mechanic15.Count)];
                }
            }
            // Within E, only E1 and E2 are tested by name. E3 and any other E text share the else
            // below.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1") || mechanic.Contains("E2"))
                {
                    // E1 or E2 gives a fixed 10 knives with type 8.
                    _dataMonster.CountKnife = 10;
                    _dataMonster.TypeObs = 08;
                }
                else
                {
                    // Other E texts, E3 included, get 9 knives with type 0.
                    _dataMonster.CountKnife = 9;
                    _dataMonster.TypeObs = 00;
                }
            }
            else if (mechanic.Contains("M"))
            {
                // Only M1 gets 18 knives. Any other "M" mechanic gets 9 knives with type 8.
                if (mechanic.Contains("M1"))
                {
                    // M1 gives 18 knives with type 0. M2 and M3 go to the else below.
                    _dataMonster.CountKnife = 18;
                    _dataMonster.TypeObs = 00;
                }
                else
                {
                    _dataMonster.CountKnife = 9;
                    _dataMonster.TypeObs = 08;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                // Only H1 is tested here. An H2 or H3 text without E or M falls to the else below
                // and gets 20 knives.
                _dataMonster.CountKnife = 15;
                _dataMonster.TypeObs = 00;
            }
            else
            {
                // Everything left, H2 and H3 included, gets 20 knives with type 0.
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 00;
            }
        }
        else if (stage == 16)
        {
            mechanic = Mechanic16[UnityEngine.Random.Range(0, Mechanic16.Count)];
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // A or B gives 12 knives with a type from nine, each 1/9.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 10 knives with one of thirteen types.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives 11 knives with the same nine-type pool as A or B.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E draws 12 or 15 knives and one of four types independently, so each of the
                // eight combinations has 1/8.
                var listKnife = new List<int>()
                {12,15};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives 12 knives with type 3 or 0.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {03,00};
                 _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                 _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 14 knives with type 3 or 0, the same setup as this stage's fallback.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                // H gives 10 knives with one of five types, each 20%.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {00,03,01,02,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback matches G: 14 knives with type 3 or 0.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                 _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                 _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 17)
        {
            // Stage 17 keeps stage 16's letter order: A or B, then C through I.
            mechanic = Mechanic17[UnityEngine.Random.Range(0, Mechanic17.Count)];
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // A or B draws 10 or 12 knives and one of four types independently, so each pair
                // has 1/8.
                var listKnife = new List<int>()
                {10,12};
                var listType = new List<int>()
                {06,12,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C and D share 12 knives with a nine-type pool.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 13 knives with the same nine-type pool as C and D.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives 15 knives with one of eight types. Types 3 and 0 are among them.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {10,11,14,19,01,02,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 14 knives with type 3 or 0.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                // H gives 17 knives, the largest count at stage 17, with one of four types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 14 knives with type 3 or 0, the same as G.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 18)
        {
            // Stage 18 keeps the same letter order with new pools. F and G end up with identical
            // setups.
            mechanic = Mechanic18[UnityEngine.Random.Range(0, Mechanic18.Count)];
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // A or B gives 11 knives with one of eight types, each 1/8.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {06,12,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 13 knives with one of four types.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives 13 knives with a nine-type pool.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 12 knives with one of seven types.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives 15 knives with an eight-type pool that includes type 0.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives the same 15 knives and eight-type pool as F, so the two letters are
                // interchangeable at stage 18.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                // H gives 17 knives with one of four types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 14 knives with type 3 or 0.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 19)
        {
            // Stage 19 again tests A or B together, then C through I.
            mechanic = Mechanic19[UnityEngine.Random.Range(0, Mechanic19.Count)];
            if (mechanic.Contains("A") || mechanic.Contains("B"))
            {
                // A or B gives 15 knives with one of eight types.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 15 knives with nine types, which adds type 3 to the A-or-B pool.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,00,03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives 11 knives with a 16-type pool, each type 1/16.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 10 knives with one of four types.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                var listKnife = new List<int>()
                {15};
                // Type 0 appears twice in this pool, giving it 2/10 odds.
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19,03,00};
                // Types 1, 2, 9, 10, 11, 14, 19 and 3 each have 1/10 here, and type 0 has 2/10.
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 12 knives with one of eight types.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                // H gives 17 knives with one of four types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 14 knives with type 3 or 0.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 20)
        {
            // Unlike the other tier stages, every choice here is a fixed index: 63% for 0 or 1, 7%
            // for 2, 27% for 3, and 3% for 4. Entries past index 4 are never picked at stage 20,
            // although stages 50 and 80 draw from the whole list.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                // This is a fresh inner draw. Indices 0 and 1 each get 31.5% of stage 20 draws.
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    mechanic = Mechanic20[UnityEngine.Random.Range(0, 2)];
                }
                else
                {
                    mechanic = Mechanic20[2];
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Index 3 alone takes 27%.
                    mechanic = Mechanic20[3];
                }
                else
                {
                    // Index 4 alone takes 3%. These fixed indices need Mechanic20 to hold at least
                    // five entries.
                    mechanic = Mechanic20[4];
                }
            }
            // "E" is tested before "M" and "H1", and E1 before E2, so the first code found in the
            // text decides the values.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1"))
                {
                    // E1 gives 12 knives with type 2.
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 02;
                }
                else if (mechanic.Contains("E2"))
                {
                    // E2 gives 12 knives with type 0.
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 00;
                }
                else
                {
                    // Any other E text gets 10 knives with type 0.
                    _dataMonster.CountKnife = 10;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1"))
                {
                    // Both M paths assign 12 knives with type 0, so every M text gets the same
                    // setup at stage 20.
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 0;
                }
                else
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                // H1 and the final else both assign 20 knives with type 0.
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 0;
            }
            else
            {
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 0;
            }
        }
        else if (stage == 21)
        {
            mechanic = Mechanic21[UnityEngine.Random.Range(0, Mechanic21.Count)];
            // From stage 21 the letters A and B have separate branches instead of a shared A-or-B
            // test.
            if (mechanic.Contains("A"))
            {

                // A gives 12 knives with one of eight types.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                // B gives 12 knives with one of nine types.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,03,09,10,11,14,25,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C and D each give a fixed 12 knives with type 3.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 10 knives with one of four types.
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives 15 knives. Type 0 appears twice in the ten-entry pool, so it has 2/10.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 12 knives with one of eight types.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                // H gives 17 knives with one of four types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 14 knives with one of eight types, each 1/8.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {00,01,02,03,09,10,11,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 22)
        {
            // Stage 22 draws from Mechanic22, but every knife count and obstacle pool below
            // matches stage 21 letter for letter. Only the mechanic list differs.
            mechanic = Mechanic22[UnityEngine.Random.Range(0, Mechanic22.Count)];
            if (mechanic.Contains("A"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,03,09,10,11,14,25,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback again matches stage 21: 14 knives with one of eight types.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {00,01,02,03,09,10,11,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 23)
        {
            // Stage 23 tests A and B separately, as stages 21 and 22 do, but with its own pools.
            mechanic = Mechanic23[UnityEngine.Random.Range(0, Mechanic23.Count)];
            if (mechanic.Contains("A"))
            {
                // A draws 12 or 15 knives independently of one of eight types, so each of the 16
                // combinations has 1/16.
                var listKnife = new List<int>()
                {12,15};
                var listType = new List<int>()
                {01,02,03,09,10,11,14,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                // B gives 11 knives with one of ten types.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {01,02,03,06,09,10,11,14,15,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 12 knives with one of eleven types.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {24,01,02,03,06,09,10,11,14,15,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives 14 knives with type 0 or 3.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {00,03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19,03,00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives a fixed 16 knives with type 0.
                var listKnife = new List<int>()
                {16};
                var listType = new List<int>()
                {00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 24)
        {
            // At stage 24, A, B and D all give 14 knives with the full 17-type pool. C differs
            // only in its knife count.
            mechanic = Mechanic24[UnityEngine.Random.Range(0, Mechanic24.Count)];
            if (mechanic.Contains("A"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 16 knives with the same 17-type pool as A, B and D.
                var listKnife = new List<int>()
                {16};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,03,00,06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives a fixed 11 knives with type 6.
                var listKnife = new List<int>()
                {11};
                var listType = new List<int>()
                {06};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives a fixed 13 knives with type 3.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {03};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {00,01,02,09,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {10};
                var listType = new List<int>()
                {01,02,03,00,06,09,10,11,14,15,16};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives a fixed 13 knives with type 0.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 25)
        {
            // This gives 63% for index 0..2, 7% for index 3, 27% for index 3 or 4, and 3% for
            // index 5 or later. Index 3 can be reached by two routes, and Mechanic25 needs at
            // least six entries.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Range(0, 3) returns 0, 1 or 2, so each entry gets 21% of stage 25 draws.
                    mechanic = Mechanic25[UnityEngine.Random.Range(0, 3)];
                }
                else
                {
                    // Index 3 gets 7% through this path.
                    mechanic = Mechanic25[3];
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Range(3, 5) returns 3 or 4, each 13.5%. Index 3 therefore totals 7% + 13.5%
                    // = 20.5%, and index 4 has 13.5%.
                    mechanic = Mechanic25[UnityEngine.Random.Range(3, 5)];
                }
                else
                {
                    // Indices 5 to the end share 3%.
                    mechanic = Mechanic25[UnityEngine.Random.Range(5, Mechanic25.Count)];
                }
            }
            // E1, E2 and E3 each get a fixed knife count and obstacle type. Any other "E" text
            // gets 20 knives with no obstacle.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1"))
                {
                    // E1 gives 10 knives with type 16.
                    _dataMonster.CountKnife = 10;
                    _dataMonster.TypeObs = 16;
                }
                else if (mechanic.Contains("E2"))
                {
                    // E2 gives 15 knives with type 6.
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 6;
                }
                else if (mechanic.Contains("E3"))
                {
                    // E3 gives 12 knives with type 5.
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 5;
                }
                else
                {
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1"))
                {
                    // M1 gives 20 knives with type 0. Any other M text gets 15 knives with type 8.
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 0;
                }
                else
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 8;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                // H1 and the final else share 16 knives with type 2.
                _dataMonster.CountKnife = 16;
                _dataMonster.TypeObs = 2;
            }
            else
            {
                _dataMonster.CountKnife = 16;
                _dataMonster.TypeObs = 2;
            }
        }
        else if (stage == 26)
        {
            // From stage 26, K is tested after F and before G. A text that contains both K and G
            // takes the K branch.
            mechanic = Mechanic26[UnityEngine.Random.Range(0, Mechanic26.Count)];
            if (mechanic.Contains("A"))
            {
                // A gives 14 knives with one of five types.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {1,2,3,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                // B gives 12 knives with one of eleven types. This stage's fallback uses the same
                // setup.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {1,2,9,10,11,14,19,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 17 knives with one of four types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives a fixed 14 knives with type 3.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E draws 14, 13 or 12 knives at a third each and one of eight types
                // independently, giving 24 equally likely pairs.
                var listKnife = new List<int>()
                {14,13,12};
                var listType = new List<int>()
                {0,3,1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives 14 knives with E's eight-type pool.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {0,3,1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("K"))
            {
                // K gives a fixed 17 knives with type 0.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 14 knives with type 0 or 3.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                // H gives 13 knives with type 0 or 3.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback uses the same setup as B.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {1,2,9,10,11,14,19,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 27)
        {
            // Stage 27 keeps stage 26's order: A, B, C, D, E, F, K, G, H, I.
            mechanic = Mechanic27[UnityEngine.Random.Range(0, Mechanic27.Count)];
            if (mechanic.Contains("A"))
            {
                // A gives 14 knives with one of four types.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                // B gives 15 or 17 knives, always with type 0.
                var listKnife = new List<int>()
                {15,17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 14 knives with a nine-type pool.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3,0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives a fixed 14 knives with type 3, as at stage 26.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                var listKnife = new List<int>()
                {14,13,12};
                var listType = new List<int>()
                {0,3,1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {0,3,1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("K"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 15 knives with one of seven types.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {1,2,9,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 28)
        {
            // At stage 28, A and B both give a fixed 14 knives with type 0.
            mechanic = Mechanic28[UnityEngine.Random.Range(0, Mechanic28.Count)];
            if (mechanic.Contains("A"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {00};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives 15 knives with type 0 or 3.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives a fixed 17 knives with type 0, the same pair as K.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 14 knives with one of eight types.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {0,3,1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                // F gives 13 knives with a 16-type pool.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {0,3,1,2,9,10,14,19,6,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("K"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 15 knives with one of eleven types.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {2,1,3,6,9,10,11,14,15,19,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 29)
        {
            // At stage 29, A and B share 12 knives with one of four types.
            mechanic = Mechanic29[UnityEngine.Random.Range(0, Mechanic29.Count)];
            if (mechanic.Contains("A"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {06,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives a fixed 17 knives with type 0, the same pair as K.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives 17 knives with one of eight types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {06,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                // E gives 14 knives. F below uses the same six-type pool with 13 knives.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("K"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                // G gives 17 knives with type 1, 2 or 3.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {1,2,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives a fixed 13 knives with type 3.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 30)
        {
            // Here 70% × 85% = 59.5% go to index 0 and 10.5% to index 1, then 27% to index 2 and
            // 3% to index 3. Only the first four entries of Mechanic30 are used at stage 30.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                // This is a fresh 0..99 draw, and 85 of its values pick index 0.
                if (UnityEngine.Random.Range(0, 100) < 85)
                {
                    mechanic = Mechanic30[0];
                }
                else
                {
                    mechanic = Mechanic30[1];
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    // Index 2 alone takes 27%.
                    mechanic = Mechanic30[2];
                }
                else
                {
                    // Index 3 takes 3%. These fixed indices need Mechanic30 to hold at least four
                    // entries.
                    mechanic = Mechanic30[3];
                }
            }
            if (mechanic.Contains("E"))
            {
                // Both E paths use 15 knives. E1 gets type 3, and any other E text gets type 0.
                if (mechanic.Contains("E1"))
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 3;
                }
                else
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1"))
                {
                    // M1 gives 20 knives with type 3. Other M texts get 9 knives with type 8.
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 3;
                }
                else
                {
                    _dataMonster.CountKnife = 9;
                    _dataMonster.TypeObs = 8;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                // H1 gives 10 knives with type 12.
                _dataMonster.CountKnife = 10;
                _dataMonster.TypeObs = 12;
            }
            else
            {
                // The fallback gives 20 knives with type 0.
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 0;
            }
        }
        else if (stage == 31)
        {
            mechanic = Mechanic31[UnityEngine.Random.Range(0, Mechanic31.Count)];
            if (mechanic.Contains("A"))
            {
                // A gives 13 knives with one of three types.
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("B"))
            {
                // B gives 15 knives with type 1, 2 or 3.
                var listKnife = new List<int>()
                {15};
                var listType = new List<int>()
                {1,2,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("C"))
            {
                // C gives a fixed 17 knives with type 0.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("D"))
            {
                // D gives 17 knives with one of eight types.
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {6,15,22,25,07,13,16,24};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("E"))
            {
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("F"))
            {
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {1,2,9,10,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("K"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("G"))
            {
                var listKnife = new List<int>()
                {17};
                var listType = new List<int>()
                {1,2,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("H"))
            {
                var listKnife = new List<int>()
                {13};
                var listType = new List<int>()
                {0,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("I"))
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {0};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // The fallback gives 14 knives with one of seven types.
                var listKnife = new List<int>()
                {14};
                var listType = new List<int>()
                {1,2,3,10,11,14,19};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        else if (stage == 32)
        {
            // The drawn mechanic still matters here. It goes to the debug label and to InitData,
            // even though it does not change the knife count or the type.
            mechanic = Mechanic32[UnityEngine.Random.Range(0, Mechanic32.Count)];
            // Stage 32 uses one setup whatever the mechanic: always 10 knives, with type 3 or type
            // 0.
            var listKnife = new List<int>()
            {10};
            var listType = new List<int>()
            {03,00};
            _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
            _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
        }
        else if (stage == 35 || stage == 65 || stage == 95)
        {
            // Repeat boss stages draw uniformly from the whole Mechanic5 list, not with the
            // weighting used at stage 5.
            mechanic = Mechanic5[UnityEngine.Random.Range(0, Mechanic5.Count)];
            // The text tests from here on are the same as stage 5's. So at stages 35, 65 and 95,
            // an E text without E1, E2 or E3 also keeps the knife count from before this call.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1") || mechanic.Contains("E2"))
                {
                    var listKnife = new List<int>()
                    {12,15};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                }
                else if (mechanic.Contains("E3"))
                {
                    _dataMonster.CountKnife = 15;
                }
                var listType = new List<int>()
                    {00,19,22};
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanic.Contains("M"))
            {
                // This gives 1, 2, 3 or 8 knives at 25% each, as at stage 5.
                var listKnife = new List<int>()
                {01,02,03,08};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = 00;
            }
            else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
            {
                // This gives 6 knives with type 23, as at stage 5.
                _dataMonster.CountKnife = 6;
                _dataMonster.TypeObs = 23;
            }
            else
            {
                _dataMonster.CountKnife = 1;
                _dataMonster.TypeObs = 00;
            }
        }
        else if (stage == 40 || stage == 70 || stage == 100 || stage == 0)
        {
            // A uniform draw over all of Mechanic10, unlike the weighted draw at stage 10.
            mechanic = Mechanic10[UnityEngine.Random.Range(0, Mechanic10.Count)];
            // The knife and type rules in this branch repeat stage 10's exactly. Only the mechanic
            // draw differs.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1") || mechanic.Contains("E2"))
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 03;
                }
                else
                {
                    // An even split between the pair of 12 knives with type 2 and the pair of 9
                    // knives with type 7.
                    if (UnityEngine.Random.Range(0, 100) < 50)
                    {
                        _dataMonster.CountKnife = 12;
                        _dataMonster.TypeObs = 02;
                    }
                    else
                    {
                        _dataMonster.CountKnife = 9;
                        _dataMonster.TypeObs = 07;
                    }
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1") || mechanic.Contains("M2"))
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 02;
                }
                else
                {
                    // M texts without M1 or M2 get 20 knives with type 0.
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 00;
                }
            }
            else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
            {
                _dataMonster.CountKnife = 15;
                _dataMonster.TypeObs = 00;
            }
            else
            {
                _dataMonster.CountKnife = 12;
                _dataMonster.TypeObs = 02;
            }
        }
        else if (stage == 45 || stage == 75)
        {
            // A uniform draw over all of Mechanic15.
            mechanic = Mechanic15[UnityEngine.Random.Range(0, Mechanic15.Count)];
            // These rules are the same as at stage 15. Only E1 and E2 are named in the E test.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1") || mechanic.Contains("E2"))
                {
                    _dataMonster.CountKnife = 10;
                    _dataMonster.TypeObs = 08;
                }
                else
                {
                    _dataMonster.CountKnife = 9;
                    _dataMonster.TypeObs = 00;
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1"))
                {
                    _dataMonster.CountKnife = 18;
                    _dataMonster.TypeObs = 00;
                }
                else
                {
                    _dataMonster.CountKnife = 9;
                    _dataMonster.TypeObs = 08;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                // Only H1 gets 15 knives. Other H texts fall to the 20-knife else.
                _dataMonster.CountKnife = 15;
                _dataMonster.TypeObs = 00;
            }
            else
            {
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 00;
            }
        }
        else if (stage == 50 || stage == 80)
        {
            // A uniform draw over all of Mechanic20, so entries past index 4 can appear here,
            // unlike at stage 20.
            mechanic = Mechanic20[UnityEngine.Random.Range(0, Mechanic20.Count)];
            // These rules repeat stage 20's. E1, E2 and other E texts differ, but every M text
            // gets one shared pair, and H1 gets the same pair as the final else.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1"))
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 02;
                }
                else if (mechanic.Contains("E2"))
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 00;
                }
                else
                {
                    _dataMonster.CountKnife = 10;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("M"))
            {
                // M1 and other M texts both get 12 knives with type 0.
                if (mechanic.Contains("M1"))
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 0;
                }
                else
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 0;
            }
            else
            {
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 0;
            }
        }
        else if (stage == 55 || stage == 85)
        {
            // A uniform draw over all of Mechanic25.
            mechanic = Mechanic25[UnityEngine.Random.Range(0, Mechanic25.Count)];
            // These rules are the same as stage 25's: E1 gives 10 knives with type 16, E2 gives 15
            // with type 6, E3 gives 12 with type 5, and any other E text gives 20 with type 0.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1"))
                {
                    _dataMonster.CountKnife = 10;
                    _dataMonster.TypeObs = 16;
                }
                else if (mechanic.Contains("E2"))
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 6;
                }
                else if (mechanic.Contains("E3"))
                {
                    _dataMonster.CountKnife = 12;
                    _dataMonster.TypeObs = 5;
                }
                else
                {
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1"))
                {
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 0;
                }
                else
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 8;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                _dataMonster.CountKnife = 16;
                _dataMonster.TypeObs = 2;
            }
            else
            {
                _dataMonster.CountKnife = 16;
                _dataMonster.TypeObs = 2;
            }
        }
        else if (stage == 60 || stage == 90)
        {
            // A uniform draw over all of Mechanic30, so entries past index 3 can appear here.
            mechanic = Mechanic30[UnityEngine.Random.Range(0, Mechanic30.Count)];
            // These rules are the same as stage 30's, applied to a uniform draw.
            if (mechanic.Contains("E"))
            {
                if (mechanic.Contains("E1"))
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 3;
                }
                else
                {
                    _dataMonster.CountKnife = 15;
                    _dataMonster.TypeObs = 0;
                }
            }
            else if (mechanic.Contains("M"))
            {
                if (mechanic.Contains("M1"))
                {
                    _dataMonster.CountKnife = 20;
                    _dataMonster.TypeObs = 3;
                }
                else
                {
                    _dataMonster.CountKnife = 9;
                    _dataMonster.TypeObs = 8;
                }
            }
            else if (mechanic.Contains("H1"))
            {
                _dataMonster.CountKnife = 10;
                _dataMonster.TypeObs = 12;
            }
            else
            {
                _dataMonster.CountKnife = 20;
                _dataMonster.TypeObs = 0;
            }
        }
        else
        {
            // Stages 33 and up, apart from the multiples of 5 handled above, land here, and so
            // does any stage between 1 and 99 that has no branch of its own. Mechanic33Enless must
            // not be empty. With zero entries, Random.Range(0, 0) returns 0 and indexing the list
            // throws. Each branch below is keyed on the drawn index, not on the mechanic text, so
            // reordering that list changes which knife and obstacle pools go with which mechanic.
            var mechanicIndex = UnityEngine.Random.Range(0, Mechanic33Enless.Count);
            // Each index has the same 1/Count chance. With 16 entries, the group of indices 0 to 3
            // together gets a quarter of the draws.
            mechanic = Mechanic33Enless[mechanicIndex];
            // Indices 0..3 share one setup split into five 20% bands by a fresh 0..99 draw. For
            // example, a draw of 45 falls in the 40..59 band, which gives 15 or 13 knives with
            // types 6, 15, 22 or 25.
            if (mechanicIndex == 0 || mechanicIndex == 1 || mechanicIndex == 2 || mechanicIndex == 3)
            {
                var chance = UnityEngine.Random.Range(0, 100);
                // A chance of 0..19 gives 15 or 17 knives with one of seven types.
                if (chance < 20)
                {
                    var listKnife = new List<int>()
                    {15,17};
                    var listType = new List<int>()
                    {01,02,09,10,11,14,19};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else if (chance < 40)
                {
                    // A chance of 20..39 gives 15 or 17 knives with type 3 or 0. Each of the four
                    // pairs is 5% of this group's draws.
                    var listKnife = new List<int>()
                    {15,17};
                    var listType = new List<int>()
                    {3,0};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else if (chance < 60)
                {
                    var listKnife = new List<int>()
                    {15,13};
                    var listType = new List<int>()
                    {06,15,22,25};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else if (chance < 80)
                {
                    // A chance of 60..79 gives 15 or 13 knives with one of four types.
                    var listKnife = new List<int>()
                    {15,13};
                    var listType = new List<int>()
                    {07,13,16,24};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else
                {
                    // The top band always gives 8 knives with type 8.
                    var listKnife = new List<int>()
                    {8};
                    var listType = new List<int>()
                    {8};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
            }
            else if (mechanicIndex == 4)
            {
                // Index 4 draws 13 or 15 knives and one of eight types independently.
                var listKnife = new List<int>()
                {13,15};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanicIndex == 5 || mechanicIndex == 6)
            {
                // Indices 5 and 6 give a fixed 12 knives with a 13-type pool. Indices 14 and 15
                // and the final else use this same setup.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3,0,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanicIndex == 7 || mechanicIndex == 8)
            {
                // Indices 7 and 8 give 13 or 15 knives with the same 13-type pool.
                var listKnife = new List<int>()
                {13,15};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3,0,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanicIndex == 9 || mechanicIndex == 10)
            {
                // Indices 9 and 10 give 13 or 14 knives with the same pool.
                var listKnife = new List<int>()
                {13,14};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3,0,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else if (mechanicIndex == 11)
            {
                // Index 11 uses four equal 25% bands of a 0..99 draw.
                var chance = UnityEngine.Random.Range(0, 100);
                // A chance of 0..24 gives 13 or 15 knives with one of seven types.
                if (chance < 25)
                {
                    var listKnife = new List<int>()
                    {13,15};
                    var listType = new List<int>()
                    {01,02,09,10,11,14,19};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else if (chance < 50)
                {
                    // A chance of 25..49 gives 13 or 16 knives with type 3 or 0.
                    var listKnife = new List<int>()
                    {13,16};
                    var listType = new List<int>()
                    {3,0};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else if (chance < 75)
                {
                    // A chance of 50..74 gives 13 or 14 knives with one of four types.
                    var listKnife = new List<int>()
                    {13,14};
                    var listType = new List<int>()
                    {6,15,22,25};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else
                {
                    // A chance of 75..99 gives a fixed 13 knives with one of four types.
                    var listKnife = new List<int>()
                    {13};
                    var listType = new List<int>()
                    {24,7,13,6};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
            }
            else if (mechanicIndex == 12 || mechanicIndex == 13)
            {
                var chance = UnityEngine.Random.Range(0, 100);
                // 100 / 3 is integer division and equals 33. The bands are therefore 0..32 (33%),
                // 33..65 (33%) and 66..99 (34%).
                if (chance < 100 / 3)
                {
                    // A chance of 0..32 gives a fixed 13 knives with one of seven types.
                    var listKnife = new List<int>()
                    {13};
                    var listType = new List<int>()
                    {01,02,09,10,11,14,19};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else if (chance < 66)
                {
                    // A chance of 33..65 gives a fixed 14 knives with type 3 or 0.
                    var listKnife = new List<int>()
                    {14};
                    var listType = new List<int>()
                    {3,0};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
                else
                {
                    // A chance of 66..99 gives a fixed 12 knives with one of four types.
                    var listKnife = new List<int>()
                    {12};
                    var listType = new List<int>()
                    {6,15,22,25};
                    _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                    _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
                }
            }
            else if (mechanicIndex == 14 || mechanicIndex == 15)
            {
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3,0,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
            else
            {
                // Every index of 16 or more ends here. If Mechanic33Enless grows past 16 entries,
                // each new entry gets this 12-knife setup unless a branch is added for it.
                var listKnife = new List<int>()
                {12};
                var listType = new List<int>()
                {01,02,09,10,11,14,19,3,0,6,15,22,25};
                _dataMonster.CountKnife = listKnife[UnityEngine.Random.Range(0, listKnife.Count)];
                _dataMonster.TypeObs = listType[UnityEngine.Random.Range(0, listType.Count)];
            }
        }
        // The mechanic, obstacle type and knife count are written to the game scene's debug labels
        // before any boss intro or spawn. They show the final values, because nothing after this
        // point changes them.
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextMechanic.text =
            "mechanic: " + mechanic;
        // Each label line fetches GameScenceController again with GetComponent. These debug labels
        // always go to the single-player game scene, even when ModeMulltil is set, unlike the
        // stage label at the end.
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextTypeObs.text =
            "________: h" + _dataMonster.TypeObs;
        // The knife count shown is the value now in _dataMonster. For an E text at stages 5, 35,
        // 65 or 95 without E1, E2 or E3, that is the count left over from before this call.
        CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextKnife.text =
            "sumKnife: " + _dataMonster.CountKnife;

        // Every stage divisible by 5, including the wrapped stage 0, runs the boss-fight intro.
        // The tier depends only on whether the mechanic text contains "E", then "M". Anything
        // else, including the H mechanics, counts as the hard tier.
        if (stage % 5 == 0)
        {
            // Stages that are not multiples of 5 skip this block entirely. On those stages the
            // coroutine finishes without yielding.
            if (mechanic.Contains("E"))
            {
                // The boss tier here comes from the same E-then-M test as the knife setup. ExpBoss
                // is 10, 30 or 50, and BossDefeat takes the matching Config boss value.
                ExpBoss = 10;
                // The fight effect spawns at the current spawn point. MonsterPossition still holds
                // that point here, because the monster is spawned only after the wait.
                PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxFightBossEasy,
                    MonsterPossition.position, Quaternion.identity);
                // ExpBoss and BossDefeat are assigned only inside this block. On other stages they
                // keep whatever values they had before.
                BossDefeat = Config.PopularBoss;
            }
            else if (mechanic.Contains("M"))
            {
                ExpBoss = 30;
                PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxFightBossMedium,
                    MonsterPossition.position, Quaternion.identity);
                BossDefeat = Config.ScarceBoss;
            }
            else
            {
                ExpBoss = 50;
                PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxFightBossHard,
                    MonsterPossition.position, Quaternion.identity);
                BossDefeat = Config.LegendaryBoss;
            }
            // The fight sound plays at full volume at the same moment as the effect, before the
            // wait.
            SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.boss_fight1, 1f);
            // The gray tint is applied after the sound starts and lasts for the whole wait.
            BackGround.color = Color.gray;
            // The coroutine pauses here, with the background tinted gray, before the monster is
            // spawned. On boss stages the boss therefore appears 1.5 seconds after the fight
            // effect and sound. Callers that start this coroutine must not expect the monster to
            // exist right away.
            yield return new WaitForSeconds(1.5f);
            // The background is restored to white only after the wait. If the coroutine is stopped
            // during those 1.5 seconds, the background stays gray.
            BackGround.color = Color.white;

        }
        // Boss spawning is keyed on the stage and the mechanic's tier code. At 5, 65 and 95 the
        // mechanic comes from Mechanic5, the same list as stage 35, but stage 35 spawns from its
        // own list further down.
        if (stage == 5 || stage == 65 || stage == 95)
        {
            // At stages 5, 65 and 95, E codes are tested first, then M codes, then H codes. A text
            // containing both E1 and M1 therefore gets the E1 boss.
            if (mechanic.Contains("E1") || mechanic.Contains("E2"))
            {
                // Spawn's result replaces MonsterPossition. The position passed in is the old
                // spawn point, and afterwards the field holds the new monster's transform.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._04Monster_Conigo, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Conigo;
                // IdKnifeActive is set together with the prefab. The stage label at the end uses
                // it to look up the boss name.
                _dataMonster.IdKnifeActive = 203;
            }
            else if (mechanic.Contains("E3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._34Monster_Rathish, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Rathish;
                _dataMonster.IdKnifeActive = 233;
            }

            else if (mechanic.Contains("M1") || mechanic.Contains("M2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._38Monster_Buzziness, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Buzziness;
                _dataMonster.IdKnifeActive = 237;
            }
            else if (mechanic.Contains("M3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._40Monster_Baskirator, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Baskirator;
                _dataMonster.IdKnifeActive = 239;
            }

            else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._23Monster_DeadlySkull, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_DeadlySkull;
                _dataMonster.IdKnifeActive = 222;
            }
            else if (mechanic.Contains("H3"))
            {
                // This H3 boss uses the Turthorn hit clip with its own prefab and id.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._46Monster_Gosht_1, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Turthorn;
                _dataMonster.IdKnifeActive = 227;
                // Only this boss sets the repeat-stage state. _repeatStage is set to 1 and the
                // flag is raised so the stage is played again. No other branch here clears either
                // value.
                _repeatStage = 1;
                _isRepeatStage = true;
            }
            else
            {
                // If the mechanic matches none of the E, M or H codes, the stage's regular monster
                // is spawned instead. _hitAudioClip and IdKnifeActive are left as they were.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else if (stage == 10 || stage == 40 || stage == 70 ||  stage == 100 || stage == 0)
        {
            if (mechanic.Contains("E1") || mechanic.Contains("E2"))
            {
                // A draw of 51..99 passes, so MadBug is chosen with probability 49/100 and
                // KumbaHumba with 51/100.
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    // Both monsters in this coin flip share one hit clip. Only the prefab and
                    // IdKnifeActive differ.
                    MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._21Monster_MadBug, MonsterPossition.position, Quaternion.identity);
                    _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_MadBugKumbaHumba;
                    _dataMonster.IdKnifeActive = 220;
                }
                else
                {
                    MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._24Monster_KumbaHumba, MonsterPossition.position, Quaternion.identity);
                    _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_MadBugKumbaHumba;
                    _dataMonster.IdKnifeActive = 223;
                }
            }
            else if (mechanic.Contains("E3"))
            {
                // E3 at stages 10, 40, 70 and 0 gets one fixed boss, with no random draw.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._14Monster_KingGondor, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_KingGondor;
                _dataMonster.IdKnifeActive = 213;
            }

            else if (mechanic.Contains("M1") || mechanic.Contains("M2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._05Monster_Hishona, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Hishona;
                _dataMonster.IdKnifeActive = 204;
            }
            else if (mechanic.Contains("M3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._09Monster_Bakeku, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Bakeku;
                _dataMonster.IdKnifeActive = 208;
            }
            else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._41Monster_Vegettien, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Vegettien;
                _dataMonster.IdKnifeActive = 240;
            }
            else if (mechanic.Contains("H3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._32Monster_Pumpinpok, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Pumpinpok;
                _dataMonster.IdKnifeActive = 231;
            }
            else
            {
                // This regular-monster fallback leaves _hitAudioClip unchanged, unlike the
                // non-boss branch at the end, which sets the wood clip.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else if (stage == 15 || stage == 45 || stage == 75)
        {
            // Each tier code maps to a fixed boss prefab, hit clip and IdKnifeActive. The id is
            // later used as the DataShop key for the boss name, so each id here must exist in
            // DataShop.
            if (mechanic.Contains("E1"))
            {
                // Stages 15, 45 and 75 give E1, E2, E3, M1, M2, H1 and H2 each a separate boss. M3
                // and H3 texts spawn the regular monster.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._02Monster_Datara, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Datara;
                _dataMonster.IdKnifeActive = 201;
            }
            else if (mechanic.Contains("E2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._03Monster_Kamaosy, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Kamaosy;
                _dataMonster.IdKnifeActive = 202;
            }
            else if (mechanic.Contains("E3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._33Monster_Carretor, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Carretor;
                _dataMonster.IdKnifeActive = 232;
            }

            else if (mechanic.Contains("M1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._26Monster_Hardy, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Hardy;
                _dataMonster.IdKnifeActive = 225;
            }
            else if (mechanic.Contains("M2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._42Monster_VolloGol, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_VolloGol;
                _dataMonster.IdKnifeActive = 241;
            }

            else if (mechanic.Contains("H1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._18Monster_GloomyTree, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_GloomyTree;
                _dataMonster.IdKnifeActive = 217;
            }
            else if (mechanic.Contains("H2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._44Monster_Tenyssyral, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Tenyssyral;
                _dataMonster.IdKnifeActive = 243;
            }
            else
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else if (stage == 20 || stage == 50 || stage == 80)
        {
            // Stages 20, 50 and 80 have no M2, M3, H2 or H3 boss. Those mechanics fall to the
            // regular monster.
            if (mechanic.Contains("E1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._25Monster_FloodyEye, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_FloodyEye;
                _dataMonster.IdKnifeActive = 224;
            }
            else if (mechanic.Contains("E2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._43Monster_Mosnooc, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Mosnooc;
                _dataMonster.IdKnifeActive = 242;
            }
            else if (mechanic.Contains("E3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._35Monster_DemonEggys, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_DemonEggys;
                _dataMonster.IdKnifeActive = 234;
            }

            else if (mechanic.Contains("M1"))
            {
                // M1 is the only M code with a boss here. Other M texts go to the else.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._10Monster_Nueta, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Nueta;
                _dataMonster.IdKnifeActive = 209;
            }
            else if (mechanic.Contains("H1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._36Monster_Strawdem, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Strawdem;
                _dataMonster.IdKnifeActive = 235;
            }
            else
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else if (stage == 25 || stage == 55 || stage == 85)
        {
            if (mechanic.Contains("E1"))
            {
                // Stages 25, 55 and 85 name E1, E2, E3, M1, M2 and H1. M3, H2 and H3 spawn the
                // regular monster.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._08Monster_Botchi, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Botchi;
                _dataMonster.IdKnifeActive = 207;
            }
            else if (mechanic.Contains("E2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._39Monster_GolemmEgg, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_GolemmEgg;
                _dataMonster.IdKnifeActive = 238;
            }
            else if (mechanic.Contains("E3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._45Monster_SmallFooter, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_SmallFooter;
                _dataMonster.IdKnifeActive = 244;
            }

            else if (mechanic.Contains("M1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._20Monster_Schizo, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Schizo;
                _dataMonster.IdKnifeActive = 219;
            }
            else if (mechanic.Contains("M2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._12Monster_Medalion, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Medalion;
                _dataMonster.IdKnifeActive = 211;
            }
            else if (mechanic.Contains("H1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._37Monster_Melonista, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Melonista;
                _dataMonster.IdKnifeActive = 236;
            }
            else
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else if (stage == 30 || stage == 60 || stage == 90)
        {
            // Stages 30, 60 and 90 spawn bosses only for E1, E2, M1 and H1. Any other mechanic
            // spawns the regular monster.
            if (mechanic.Contains("E1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._27Monster_GiantFang, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_GiantFang;
                _dataMonster.IdKnifeActive = 226;
            }
            else if (mechanic.Contains("E2"))
            {
                // LeafReptile and id 221 are also used for M3 at stage 35.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._22Monster_LeafReptile, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_LeafReptile;
                _dataMonster.IdKnifeActive = 221;
            }
            else if (mechanic.Contains("M1"))
            {
                // M1 gets the Timebae boss at stages 30, 60 and 90.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._17Monster_Timebae, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Timebae;
                _dataMonster.IdKnifeActive = 216;
            }
            else if (mechanic.Contains("H1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._30Monster_Octobraino, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Octobraino;
                _dataMonster.IdKnifeActive = 229;
            }
            else
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else if (stage == 35)
        {
            // Stage 35 has a boss for all nine codes from E1 to H3. It uses its own prefabs, not
            // those of stages 5, 65 and 95.
            if (mechanic.Contains("E1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._06Monster_Ittanno, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Ittanno;
                _dataMonster.IdKnifeActive = 205;
            }
            else if (mechanic.Contains("E2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._01Monster_Metano, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Metano;
                _dataMonster.IdKnifeActive = 200;
            }
            else if (mechanic.Contains("E3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._07Monster_Konysha, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Konysha;
                _dataMonster.IdKnifeActive = 206;
            }

            else if (mechanic.Contains("M1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._15Monster_Lorbess, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Lorbess;
                _dataMonster.IdKnifeActive = 214;
            }
            else if (mechanic.Contains("M2"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._11Monster_Deboar, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Deboar;
                _dataMonster.IdKnifeActive = 210;
            }
            else if (mechanic.Contains("M3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._22Monster_LeafReptile, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_LeafReptile;
                _dataMonster.IdKnifeActive = 221;
            }

            else if (mechanic.Contains("H1"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._29Monster_FatalFish, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_FatalFish;
                _dataMonster.IdKnifeActive = 228;
            }
            else if (mechanic.Contains("H2"))
            {
                // This branch plays the FatalFish hit clip, not a clip of its own.
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._13Monster_Lescottly, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_FatalFish;
                _dataMonster.IdKnifeActive = 212;
            }
            else if (mechanic.Contains("H3"))
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._31Monster_Drago, MonsterPossition.position, Quaternion.identity);
                _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Drago;
                _dataMonster.IdKnifeActive = 230;
            }
            else
            {
                MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            }
        }
        else
        {
            // Regular stages spawn the monster prefab stored in _dataMonster. They always use the
            // wood hit sound and leave IdKnifeActive unchanged.
            MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position, Quaternion.identity);
            // Only this branch sets the wood clip. Regular stages therefore always overwrite a
            // boss clip left from an earlier call.
            _hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Wood;
        }
        // MonsterPossition now refers to the spawned monster's transform, not the old spawn point.
        // The next call spawns at this monster's position. InitData receives the mechanic and
        // obstacle type chosen above, so both must be final before this line.
        MonsterPossition.GetComponent<MonsterController>().InitData(mechanic, _dataMonster.TypeObs);
        // The hit and break effects are chosen from the spawned monster's initial skin name. The
        // first matching element substring wins, in the order Metal, Nature, Water, Fire, Earth. A
        // skin whose name contains two of these gets the earlier one.
        if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Metal"))
        {
            // A skin name containing none of the five words gets the Earth effects through the
            // final else, the same as an Earth skin.
            EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_M;
            EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_M;
        }
        else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Nature"))
        {
            EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_N;
            EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_N;
        }
        else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Water"))
        {
            EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_W;
            EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_W;
        }
        else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Fire"))
        {
            EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_F;
            EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_F;
        }
        else if (MonsterPossition.GetComponent<MonsterController>().MonsterRenderer.initialSkinName.Contains("Earth"))
        {
            EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_E;
            EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_E;
        }
        else
        {
            // This fallback reuses the Earth hit and break prefabs.
            EffectHit = LoadRefPrefaps.Ins.PrefabsPool.Hit_monster_E;
            EffectHitBreak = LoadRefPrefaps.Ins.PrefabsPool.Die_monster_E;
        }
        (!ModeMulltil ? CanvasController.Ins.GameScence.GetComponent<GameScenceController>() : CanvasController.Ins.GameScencePvp.GetComponent<GameScenceController>()).
            TextCurrentStage.text = "Boss: " + DataShop.DataShop[_dataMonster.IdKnifeActive].NameBoss;
    }
}
