/*
 * Chooses, for the stage being played, a pattern string from that stage's table, an obstacle type
 * and a knife count, using three cursors (idMechanicStage, typeObsOld, idknifeOld) that live on
 * GameController between calls, so repeated visits walk through every combination in turn. The
 * stage number is reduced modulo 100 into stageOld, which picks one branch; each branch wraps the
 * pattern cursor, reads its lists at the cursors and then advances them. After that the debug
 * labels are written, a boss announcement plays on multiples of five, and the target prefab is
 * spawned at MonsterPossition, scaled in and handed the pattern and type through InitData. Its two
 * waits split the work across frames, so it only runs under StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using Spine.Unity;

public partial class GameController : MonoBehaviour
{
	/// <summary>
	/// Picks the pattern, obstacle type and knife count for the current stage. On every fifth stage
	/// it also announces a boss, then spawns the target and animates it in. It is a coroutine, so
	/// it must be started with StartCoroutine; calling it directly runs nothing.
	/// </summary>
	private IEnumerator TestHandle()
	{
		// Default so the label and InitData get a value on paths that never assign a pattern, such
		// as the fallback branch.
		var mechanic = Mechanic1[0];
		// stageOld still holds the previous stage here. When play has moved to another stage, the
		// three rotation cursors start over so the new stage begins at its first combination.
		if (stageOld != CountStageFinish % 100)
		{
			// Cursor values from the previous stage could overrun the new stage's lists: stage 3's
			// type cursor can stand at 4, but stage 4's type list has only two entries.
			idMechanicStage = 0;
			typeObsOld = 0;
			idknifeOld = 0;
		}

		// Stage numbers repeat every hundred, so stage 101 uses the stage-1 tables and stage 100
		// lands on 0. The branch for 10/40/70 also lists 0 for that reason.
		stageOld = CountStageFinish % 100;
		// The stage tests run in order and the first branch naming stageOld wins, so a stage
		// listed in an earlier branch never reaches a later one.
		if (stageOld == 1)
		{
			// The cursor can be left past the end of this table by a longer table or by the last
			// advance. It wraps here before indexing, never after.
			if (idMechanicStage >= Mechanic1.Count)
			{
				idMechanicStage = 0;
			}

			// Stage 1 has one knife count and one type, so every call moves straight to the next
			// pattern.
			mechanic = Mechanic1[idMechanicStage];
			// Every stage-1 pattern gets 8 knives and type 0. With a single combination, a table
			// of three patterns repeats every three visits.
			_dataMonster.CountKnife = 8;
			_dataMonster.TypeObs = 0;
			idMechanicStage++;
		}

		else if (stageOld == 2)
		{
			if (idMechanicStage >= Mechanic2.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic2[idMechanicStage];
			// The knife count stays at 8 for the whole stage and only the type rotates, so each
			// pattern serves three targets.
			_dataMonster.CountKnife = 8;
			// The obstacle types are played in this order for each pattern. The pattern only
			// advances after the last one.
			var listType = new List<int>() {0, 3, 19};
			_dataMonster.TypeObs = listType[typeObsOld];

			// Shared stepping rule: step through the types first, and only when the last type is
			// reached advance the pattern and rewind the type cursor. For example, {0, 3, 19}
			// gives types 0, 3, 19 for one pattern, then type 0 for the next.
			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 3)
		{
			if (idMechanicStage >= Mechanic3.Count)
			{
				idMechanicStage = 0;
			}

			// Stage 3 uses 8 knives and five types, so each pattern lasts five visits, with types
			// 0, 3, 2, 14 and 15 in that order.
			mechanic = Mechanic3[idMechanicStage];
			_dataMonster.CountKnife = 8;
			var listType = new List<int>() {0, 3, 2, 14, 15};
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 4)
		{
			if (idMechanicStage >= Mechanic4.Count)
			{
				idMechanicStage = 0;
			}

			// Stage 4 uses 8 knives with type 6 and then type 22, so each pattern lasts two
			// visits.
			mechanic = Mechanic4[idMechanicStage];
			_dataMonster.CountKnife = 8;
			var listType = new List<int>() {6, 22};
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 5 || stageOld == 35 || stageOld == 65 || stageOld == 95)
		{
			// Stages 5, 35, 65 and 95 read the same table. Moving from stage 5 to stage 35 still
			// changes stageOld, so the reset at the top starts stage 35 at the first pattern.
			if (idMechanicStage >= Mechanic5.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic5[idMechanicStage];
			var listType = new List<int>();

			// The checks match substrings, so a sub-tier like "E3" must be tested inside its
			// letter branch before the plain letter. The pattern must contain E, M or H here,
			// otherwise listType stays empty and indexing it throws.
			if (mechanic.Contains("E"))
			{
				if (mechanic.Contains("E3"))
				{
					// Each E pattern then cycles types 0, 19 and 22 over three visits, with 15
					// knives for E3 and 12 for every other E.
					_dataMonster.CountKnife = 15;
				}
				else
				{
					_dataMonster.CountKnife = 12;
				}
				

				listType = new List<int> {0, 19, 22};
			}

			else if (mechanic.Contains("M"))
			{
				// M patterns have 8 knives and only type 0, so the pattern cursor advances on
				// every visit.
				_dataMonster.CountKnife = 8;
				listType = new List<int> {0};
			}

			else if (mechanic.Contains("H"))
			{
				if (mechanic.Contains("H3"))
				{
					listType = new List<int> {0};
					// The H3 pattern gets a single knife. It is also the one boss that sets the
					// repeat-stage flag further down.
					_dataMonster.CountKnife = 1;
				}
				else
				{
					// H patterns other than H3 use type 23 with 6 knives, again one visit per
					// pattern.
					listType = new List<int> {23};
					_dataMonster.CountKnife = 6;
				}
			}


			// typeObsOld must be below listType.Count here. That holds because the cursors are
			// rewound whenever the stage changes or a pattern finishes.
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 6)
		{
			if (idMechanicStage >= Mechanic6.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic6[idMechanicStage];
			// Stage 6 uses 9 knives and type 7. That is one combination, so the pattern advances
			// on every visit.
			_dataMonster.CountKnife = 9;
			var listType = new List<int> {7};
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 7)
		{
			if (idMechanicStage >= Mechanic7.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic7[idMechanicStage];
			// Stage 7 uses 10 knives and type 2, so each visit takes a new pattern.
			_dataMonster.CountKnife = 10;
			var listType = new List<int> {2};
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 8)
		{
			if (idMechanicStage >= Mechanic8.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic8[idMechanicStage];
			// Stage 8 uses 8 knives and type 6, so each visit takes a new pattern.
			_dataMonster.CountKnife = 8;
			var listType = new List<int> {6};
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 9)
		{
			if (idMechanicStage >= Mechanic9.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic9[idMechanicStage];
			// Stage 9 uses 10 knives and type 15, so each visit takes a new pattern.
			_dataMonster.CountKnife = 10;
			var listType = new List<int> {15};
			_dataMonster.TypeObs = listType[typeObsOld];

			if (typeObsOld < listType.Count - 1)
			{
				typeObsOld++;
			}
			else
			{
				idMechanicStage++;
				typeObsOld = 0;
			}
		}

		else if (stageOld == 10 || stageOld == 40 || stageOld == 70 || stageOld == 100 || stageOld == 0)
		{
			if (idMechanicStage >= Mechanic10.Count)
			{
				idMechanicStage = 0;
			}

			// Stages 10, 40, 70 and 0 share this table. Stage 0 is what stages 100, 200 and so on
			// become under the modulo above.
			mechanic = Mechanic10[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("E"))
			{
				if (mechanic.Contains("E3"))
				{
					// Two knife counts and two types give four combinations per pattern: (2,12),
					// (7,12), (2,9), (7,9). After that the pattern advances.
					listknife = new List<int> {12, 9};
					listType = new List<int> {2, 7};
				}
				else
				{
					// E patterns other than E3 use 12 knives with type 3, one visit each.
					listknife = new List<int> {12};
					listType = new List<int> {3};
				}
			}

			else if (mechanic.Contains("M"))
			{
				if (mechanic.Contains("M3"))
				{
					// M3 gets 20 knives and type 0. Other M patterns get 15 knives and type 23.
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {15};
					listType = new List<int> {23};
				}
			}

			else if (mechanic.Contains("H"))
			{
				if (mechanic.Contains("H3"))
				{
					// H3 gets type 2 with 12 knives. Other H patterns get type 0 with 15 knives.
					listType = new List<int> {2};
					listknife = new List<int> {12};
				}
				else
				{
					listType = new List<int> {0};
					listknife = new List<int> {15};
				}
			}

			// The knife cursor is read with the same rule as the type cursor: idknifeOld must be
			// below listknife.Count.
			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			// Nested stepping rule: the type cursor moves fastest, the knife cursor next, and the
			// pattern only advances once both are at their last entry. At that point both rewind
			// to 0.
			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					// Trace for E3: after (type 2, 12 knives) and (type 7, 12 knives) the type
					// cursor is on its last entry but the knife cursor is not, so this step moves
					// the knife count to 9 and rewinds the type to 2.
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					// Reached only when both cursors are on their last entries; with one knife
					// count and one type, that is every visit.
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 11)
		{
			if (idMechanicStage >= Mechanic11.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic11[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			// For stages 11 to 32 the patterns are told apart by a letter in the string. The first
			// matching letter wins, so the branch order decides ties when a string holds several
			// letters.
			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// A and B patterns use 12 knives with types 0 and 3, so each lasts two visits.
				listknife = new List<int> {12};
				listType = new List<int> {0, 3};
			}

			else if (mechanic.Contains("C"))
			{
				// With knives {9, 10} and 17 types, one pattern lasts 34 stages before the next
				// pattern is used.
				listknife = new List<int> {9, 10};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25,
					7, 13, 16, 24
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 9 knives over nine types, nine visits per pattern.
				listknife = new List<int> {9};
				listType = new List<int> {2, 1, 9, 10, 11, 14, 19, 3, 0};
			}

			else if (mechanic.Contains("F"))
			{
				// F uses 8 knives and type 6, so the pattern changes on every visit.
				listknife = new List<int> {8};
				listType = new List<int> {6};
			}

			else
			{
				// Any pattern with none of the letters tested above uses 10 knives and type 3.
				listknife = new List<int> {10};
				listType = new List<int> {3};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 12)
		{
			if (idMechanicStage >= Mechanic12.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic12[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// A and B combine knives 8 and 9 with types 6 and 24, giving four visits in the
				// order (6, 8), (24, 8), (6, 9), (24, 9).
				listknife = new List<int> {8, 9};
				listType = new List<int> {6, 24};
			}

			else if (mechanic.Contains("C"))
			{
				// C, D, E, F and the fallback each have one knife count and one type, so those
				// patterns change on every visit.
				listknife = new List<int> {10};
				listType = new List<int> {25};
			}

			else if (mechanic.Contains("D"))
			{
				listknife = new List<int> {8};
				listType = new List<int> {6};
			}

			else if (mechanic.Contains("E"))
			{
				listknife = new List<int> {10};
				listType = new List<int> {2};
			}

			else if (mechanic.Contains("F"))
			{
				listknife = new List<int> {9};
				listType = new List<int> {25};
			}

			else
			{
				// The fallback uses 13 knives with type 25, the highest knife count on this stage.
				listknife = new List<int> {13};
				listType = new List<int> {25};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 13)
		{
			if (idMechanicStage >= Mechanic13.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic13[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			// For A/B the type list depends on the current knife count: 11 knives cycle 4 types,
			// 10 knives cycle 3. The list has to be built after listknife so that it can read
			// idknifeOld.
			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// Altogether an A or B pattern lasts seven visits: four with 11 knives, then three
				// with 10.
				listknife = new List<int> {11, 10};
				// If typeObsOld is still 3 from the 4-type list when the knife switches, the
				// 3-type list would be indexed out of range. The stepping rule rewinds typeObsOld
				// whenever the knife cursor moves, which keeps the index valid.
				if (listknife[idknifeOld] == 11)
				{
					listType = new List<int>
					{
						15, 6, 22, 25
					};
				}
				else
				{
					listType = new List<int>
					{
						24, 16, 7
					};
				}
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 11 knives over seven types, seven visits per pattern. F below uses the
				// same values.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					2, 1, 9, 10, 11, 14, 19
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 9 knives over four types, four visits per pattern.
				listknife = new List<int> {9};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 14 knives with types 3, 1 and 2, three visits per pattern.
				listknife = new List<int> {14};
				listType = new List<int> {3, 1, 2};
			}

			else if (mechanic.Contains("F"))
			{
				listknife = new List<int> {11};
				listType = new List<int>
				{
					2, 1, 9, 10, 11, 14, 19
				};
			}

			else
			{
				// The fallback uses 14 knives with types 3 and 0, two visits per pattern.
				listknife = new List<int> {14};
				listType = new List<int> {3, 0};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 14)
		{
			if (idMechanicStage >= Mechanic14.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic14[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			// Only A is tested alone here; C and D share a list.
			if (mechanic.Contains("A"))
			{
				// A uses 14 knives and type 0, one visit per pattern.
				listknife = new List<int> {14};
				listType = new List<int> {0};
			}

			else if (mechanic.Contains("B"))
			{
				// B uses 10 knives over seven types, starting with type 14.
				listknife = new List<int> {10};
				listType = new List<int>
					{14, 1, 2, 9, 10, 11, 19};
			}

			else if (mechanic.Contains("C") || mechanic.Contains("D"))
			{
				// C and D use 10 knives over all 17 types, so such a pattern lasts 17 visits.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25,
					7, 13, 16, 24
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 11 knives over the first 13 types of that list, 13 visits. F below uses
				// the same types with 9 knives.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("F"))
			{
				listknife = new List<int> {9};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("G"))
			{
				// G uses 10 knives over eight types.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					6, 15, 22, 25, 7, 13, 16, 24
				};
			}

			else if (mechanic.Contains("H"))
			{
				// H and the fallback both use 14 knives with types 3 and 0.
				listknife = new List<int> {14};
				listType = new List<int> {3, 0};
			}

			else
			{
				listknife = new List<int> {14};
				listType = new List<int> {3, 0};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 15 || stageOld == 45 || stageOld == 75)
		{
			if (idMechanicStage >= Mechanic15.Count)
			{
				idMechanicStage = 0;
			}

			// Stages 15, 45 and 75 share this table.
			mechanic = Mechanic15[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("E"))
			{
				if (mechanic.Contains("E3"))
				{
					// Every list on this stage has one entry, so each visit advances the pattern.
					// E3 gets 9 knives with type 0; other E patterns get 10 knives with type 8.
					listknife = new List<int> {9};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {10};
					listType = new List<int> {8};
				}
			}

			else if (mechanic.Contains("M"))
			{
				// Within the M branch, only M1 gets 18 knives; every other M string falls to 9
				// knives and type 8.
				if (mechanic.Contains("M1"))
				{
					listknife = new List<int> {18};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {9};
					listType = new List<int> {8};
				}
			}

			else if (mechanic.Contains("H"))
			{
				if (mechanic.Contains("H1"))
				{
					// H1 gets 15 knives and other H patterns 20, all with type 0.
					listknife = new List<int> {15};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 16)
		{
			if (idMechanicStage >= Mechanic16.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic16[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// A and B use 12 knives over nine types, nine visits per pattern.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 10 knives over thirteen types, thirteen visits per pattern.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 11 knives over the same nine types as A and B.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E runs the four types with 12 knives and then again with 15, eight visits per
				// pattern.
				listknife = new List<int> {12, 15};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F and G both use types 3 and 0, with 12 knives for F and 14 for G.
				listknife = new List<int> {12};
				listType = new List<int> {3, 0};
			}

			else if (mechanic.Contains("G"))
			{
				listknife = new List<int> {14};
				listType = new List<int> {3, 0};
			}

			else if (mechanic.Contains("H"))
			{
				// H uses 15 knives over five types ending with 16.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					0, 3, 1, 2,
					16
				};
			}

			else
			{
				// The fallback uses 10 knives over eleven types, eleven visits per pattern.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					1, 2, 3, 0, 6, 9, 10, 11, 14, 15,
					16
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 17)
		{
			if (idMechanicStage >= Mechanic17.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic17[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// A and B use knives 10 and 12 over types 6, 15, 22 and 25, eight visits per
				// pattern.
				listknife = new List<int> {10, 12};
				listType = new List<int> {6, 15, 22, 25};
			}

			else if (mechanic.Contains("C"))
			{
				// C and D have identical settings: 12 knives over nine types.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0
				};
			}

			else if (mechanic.Contains("D"))
			{
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 13 knives over eight types; type 10 is not in this list.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1, 2, 9, 11, 14, 19, 3, 0
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F uses 15 knives over eight types in a different order, starting with 10.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					10, 11, 14, 19, 1, 2, 3, 0
				};
			}

			else if (mechanic.Contains("G"))
			{
				// G uses 14 knives with types 3 and 0.
				listknife = new List<int> {14};
				listType = new List<int> {3, 0};
			}

			else if (mechanic.Contains("H"))
			{
				// H uses 17 knives over four types, the highest knife count on this stage.
				listknife = new List<int> {17};
				listType = new List<int> { 6, 15, 22, 25};
			}

			else
			{
				// The fallback uses 10 knives over eleven types, the same as on stage 16.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					1, 2, 3, 0, 6, 9, 10, 11, 14, 15,
					16
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 18)
		{
			if (idMechanicStage >= Mechanic18.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic18[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// A and B use 11 knives over eight types, eight visits per pattern.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					6, 15, 22, 25,
					7,13,16,24
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 13 knives over four types; D below keeps 13 knives over nine types.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("D"))
			{
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 12 knives over six types.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 11, 14,
					19
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F and G are identical: 15 knives over eight types, starting with type 0.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					0, 1, 2, 9, 10, 11, 14,
					19
				};
			}
			else if (mechanic.Contains("G"))
			{
				listknife = new List<int> {15};
				listType = new List<int>
				{
					0, 1, 2, 9, 10, 11, 14,
					19
				};
			}
			else
			{
				// The fallback uses 10 knives over eleven types.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					1, 2, 3, 0, 6, 9, 10, 11, 14, 15,
					16
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 19)
		{
			if (idMechanicStage >= Mechanic19.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic19[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A") || mechanic.Contains("B"))
			{
				// A and B use 15 knives over eight types.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					0
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 15 knives over nine types.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 11 knives over all 17 types, seventeen visits per pattern.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25,
					7, 13, 16, 24
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 10 knives over four types.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F uses 15 knives over ten entries. Type 0 is both first and last, so it comes up
				// twice per pattern.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					0,
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains("G"))
			{
				// G uses the same ten entries as F with 12 knives.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					0,
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else
			{
				// The fallback uses 10 knives over eleven types.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					1, 2, 3, 0, 6, 9, 10, 11, 14, 15,
					16
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 20 || stageOld == 50 || stageOld == 80)
		{
			if (idMechanicStage >= Mechanic20.Count)
			{
				idMechanicStage = 0;
			}

			// Stages 20, 50 and 80 share this table. Every list here has one entry, so each visit
			// advances the pattern.
			mechanic = Mechanic20[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			// E1 and E2 are tested in turn, and anything else containing E uses the last pair.
			if (mechanic.Contains("E"))
			{
				if (mechanic.Contains("E1"))
				{
					// E1 gets 12 knives with type 2, E2 gets 12 knives with type 0, and any other
					// E gets 10 knives with type 0.
					listknife = new List<int> {12};
					listType = new List<int> {2};
				}
				else if (mechanic.Contains("E2"))
				{
					listknife = new List<int> {12};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {10};
					listType = new List<int> {0};
				}
			}

			else if (mechanic.Contains("M"))
			{
				if (mechanic.Contains("M1"))
				{
					// M1 gets 12 knives with type 0; other M patterns get 9 knives with type 8.
					listknife = new List<int> {12};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {9};
					listType = new List<int> {8};
				}
			}

			else if (mechanic.Contains("H"))
			{
				// Both H sub-branches set the same values.
				if (mechanic.Contains("H1"))
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 21)
		{
			if (idMechanicStage >= Mechanic21.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic21[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A list of eight types with one knife count takes eight visits to this stage
				// before the pattern changes.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					6, 15, 22, 25,
					7,23,16,24
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B uses 12 knives over eight types. The trailing comma after 0 adds no entry.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14,
					25, 0,
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C and D both use 12 knives and type 3, one visit each.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					3
				};
			}

			else if (mechanic.Contains("D"))
			{
				listknife = new List<int> {12};
				listType = new List<int>
				{
					3
				};
			}

			else
			{
				// The fallback uses 14 knives over eight types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0,1,2,3,
					9,10,11,19
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 22)
		{
			if (idMechanicStage >= Mechanic22.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic22[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A uses 12 knives over four types.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B uses 14 knives over eight types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					6, 15, 22, 25,
					7,13,16,24
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 12 knives over six types.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					3,0,
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 13 knives over eleven types.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E and F share the same nine types, with 14 knives for E and 13 for F.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1, 2, 3, 9, 10, 11, 14, 15,
					19
				};
			}

			else if (mechanic.Contains("F"))
			{
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1, 2, 3, 9, 10, 11, 14, 15,
					19
				};
			}

			else
			{
				// The fallback uses 14 knives over nine types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0,1,2,3,
					9,10,11,14,
					25
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 23)
		{
			if (idMechanicStage >= Mechanic23.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic23[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A runs nine types with 12 knives and then with 15, so it lasts eighteen visits
				// per pattern.
				listknife = new List<int> {12,15};
				listType = new List<int>
				{
					0,1,2,3,9,10,11,14,
					19
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B uses 11 knives over ten types.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					1, 2, 3, 6, 9, 10, 11, 14,
					15, 19
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 12 knives over eleven types, starting with type 24.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					24,
					1, 2, 3, 6, 9, 10, 11, 14,
					15, 19
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 14 knives with types 0 and 3.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0,3
				};
			}

			else
			{
				// The fallback uses 16 knives and type 0, one visit per pattern.
				listknife = new List<int> {16};
				listType = new List<int>
				{
					0
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 24)
		{
			if (idMechanicStage >= Mechanic24.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic24[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				listknife = new List<int> {14};
				// This list holds 16 and 25 twice, so those types come up twice per pattern cycle.
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0,  16, 15, 22, 25, 7, 13, 16,25
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B and D use exactly the same values as A.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0,  16, 15, 22, 25, 7, 13, 16,25
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 16 knives over sixteen entries, the same list as A without its final 25.
				listknife = new List<int> {16};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0,  16, 15, 22, 25, 7, 13, 16
				};
			}

			else if (mechanic.Contains("D"))
			{
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 3, 0,  16, 15, 22, 25, 7, 13, 16,25
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E gets 11 knives with type 6, F 13 knives with type 3, and the fallback 16
				// knives with type 0; each lasts one visit.
				listknife = new List<int> {11};
				listType = new List<int>
				{
					6
				};
			}

			else if (mechanic.Contains("F"))
			{
				listknife = new List<int> {13};
				listType = new List<int>
				{
					3
				};
			}

			else
			{
				listknife = new List<int> {16};
				listType = new List<int>
				{
					0
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 25 || stageOld == 55 || stageOld == 85)
		{
			if (idMechanicStage >= Mechanic25.Count)
			{
				idMechanicStage = 0;
			}

			// Stages 25, 55 and 85 share this table. Every list has one entry, so each visit
			// advances the pattern.
			mechanic = Mechanic25[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("E"))
			{
				if (mechanic.Contains("E1"))
				{
					// E1 gets 10 knives with type 16, E2 15 with type 6, E3 12 with type 5, and
					// any other E 20 with type 0.
					listknife = new List<int> {10};
					listType = new List<int> {16};
				}
				else if (mechanic.Contains("E2"))
				{
					listknife = new List<int> {15};
					listType = new List<int> {6};
				}
				else if (mechanic.Contains("E3"))
				{
					listknife = new List<int> {12};
					listType = new List<int> {5};
				}
				else
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
			}

			else if (mechanic.Contains("M"))
			{
				if (mechanic.Contains("M1"))
				{
					// M1 gets 20 knives and other M patterns 15, both with type 0.
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
				else 
				{
					listknife = new List<int> {15};
					listType = new List<int> {0};
				}
			}

			else if (mechanic.Contains("H"))
			{
				if (mechanic.Contains("H1"))
				{
					// H1 gets 16 knives with type 2; other H patterns get 20 knives with type 0.
					listknife = new List<int> {16};
					listType = new List<int> {2};
				}
				else
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 26)
		{
			if (idMechanicStage >= Mechanic26.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic26[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A uses 14 knives over five types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1,2,3,14,19
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B uses 12 knives over eleven types. The fallback at the end of this chain uses
				// the same values.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("K"))
			{
				// K is tested before C, D, E and the rest, so a pattern holding K and any later
				// letter gets these settings: 17 knives and type 0.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					0
				};
			}
			else if (mechanic.Contains("C"))
			{
				// C uses 17 knives over four types.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}
			else if (mechanic.Contains("D"))
			{
				// D uses 14 knives and type 3.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					3
				};
			}
			else if (mechanic.Contains("E"))
			{
				// Three knife counts times eight types gives 24 combinations before the pattern
				// advances.
				listknife = new List<int> {14,13,12};
				listType = new List<int>
				{
					0,3,1,2,
					9,10,14,19
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F uses 14 knives over nine types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains("G"))
			{
				// G and H are identical: 14 knives with types 0 and 3.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0, 3
				};
			}

			else if (mechanic.Contains("H"))
			{
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0, 3
				};
			}

			else if (mechanic.Contains("I"))
			{
				listknife = new List<int> {12};
				listType = new List<int>
				{
					0
				};
			}

			else
			{
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					6, 15, 22, 25
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 27)
		{
			if (idMechanicStage >= Mechanic27.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic27[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A uses 14 knives over four types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B has two knife counts and one type, so a pattern lasts two visits: 15 knives,
				// then 17.
				listknife = new List<int> {15,17};
				listType = new List<int>
				{
					0
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 14 knives over eleven types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1, 2, 3, 6, 9, 10, 11, 14, 15, 19,
					25
				};
			}

			else
			{
				// The fallback uses 15 knives over seven types.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 28)
		{
			if (idMechanicStage >= Mechanic28.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic28[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A and B both use 14 knives and type 0.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0
				};
			}

			else if (mechanic.Contains("B"))
			{
				listknife = new List<int> {14};
				listType = new List<int>
				{
					0
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 15 knives with types 0 and 3.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					0,3
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 17 knives and type 0.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					0
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 14 knives over nine types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F uses 13 knives over all 17 types.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25,
					7, 13, 16, 24
				};
			}

			else
			{
				// The fallback uses 15 knives over eleven types.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					2,1,3,6,9,10,11,14,15,19,
					25
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 29)
		{
			if (idMechanicStage >= Mechanic29.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic29[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A and B are identical: 12 knives over four types.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("B"))
			{
				listknife = new List<int> {12};
				listType = new List<int>
				{
					6, 15, 22, 25
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 17 knives and type 0.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					0
				};
			}

			else if (mechanic.Contains("D"))
			{
				// D uses 17 knives over eight types.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					6, 15, 22, 25, 
					7, 13, 16, 24
				};
			}

			else if (mechanic.Contains("E"))
			{
				// E uses 14 knives over seven types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1,2,3,9,10,14,19
				};
			}

			else if (mechanic.Contains("F"))
			{
				// F uses 13 knives over a different set of seven types.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1,2,9,10,11,14,19
				};
			}

			else if (mechanic.Contains("G"))
			{
				// G uses 17 knives with types 1, 2 and 3.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					1,2,3
				};
			}

			else
			{
				// The fallback uses 13 knives and type 3.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					3
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 30 || stageOld == 60 || stageOld == 90)
		{
			if (idMechanicStage >= Mechanic30.Count)
			{
				idMechanicStage = 0;
			}

			// Stages 30, 60 and 90 share this table.
			mechanic = Mechanic30[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("E"))
			{
				if (mechanic.Contains("E1"))
				{
					// E1 gets 15 knives over types 0 and 3, lasting two visits; E2 gets 15 knives
					// with type 0; any other E gets 20 knives with type 0.
					listknife = new List<int> {15};
					listType = new List<int> {0,3};
				}
				else if (mechanic.Contains("E2"))
				{
					listknife = new List<int> {15};
					listType = new List<int> {0};
				}
				else
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
			}

			else if (mechanic.Contains("M"))
			{
				if (mechanic.Contains("M1"))
				{
					// M1 gets 20 knives with type 3; other M patterns get 15 knives with type 0.
					listknife = new List<int> {20};
					listType = new List<int> {3};
				}
				else 
				{
					listknife = new List<int> {15};
					listType = new List<int> {0};
				}
			}

			else if (mechanic.Contains("H"))
			{
				if (mechanic.Contains("H1"))
				{
					// H1 gets 10 knives with type 12; other H patterns get 20 knives with type 0.
					listknife = new List<int> {10};
					listType = new List<int> {12};
				}
				else
				{
					listknife = new List<int> {20};
					listType = new List<int> {0};
				}
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 31)
		{
			if (idMechanicStage >= Mechanic31.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic31[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// A uses 13 knives over types 25, 22 and 15.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					25,22,15
				};
			}

			else if (mechanic.Contains("B"))
			{
				// B uses 15 knives over types 1, 2 and 3.
				listknife = new List<int> {15};
				listType = new List<int>
				{
					1,2,3
				};
			}

			else if (mechanic.Contains("C"))
			{
				// C uses 17 knives and type 0.
				listknife = new List<int> {17};
				listType = new List<int>
				{
					0
				};
			}

			else
			{
				// The fallback uses 14 knives over seven types.
				listknife = new List<int> {14};
				listType = new List<int>
				{
					1,2,3,
					10,11,14,19
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld == 32)
		{
			if (idMechanicStage >= Mechanic32.Count)
			{
				idMechanicStage = 0;
			}

			mechanic = Mechanic32[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			if (mechanic.Contains("A"))
			{
				// Both branches set 10 knives with types 0 and 3, so every stage-32 pattern lasts
				// two visits.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					0,3
				};
			}

			else
			{
				listknife = new List<int> {10};
				listType = new List<int>
				{
					0,3
				};
			}

			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else if (stageOld > 32 && stageOld < 100)
		{
			// Earlier branches already take 35, 40, 45 and every later multiple of five up to 95,
			// so this one handles only the other stages from 33 to 99. They share one table, but
			// going from 33 to 34 still changes stageOld, so the cursors are reset at each such
			// step.
			if (idMechanicStage >= Mechanic33Enless.Count)
			{
				idMechanicStage = 0;
			}

			// The pattern comes from this same table, so entry i reaches its own pair's branch
			// unless an earlier tested entry is a substring of it. Entries after index 32 take the
			// default unless they contain one of the first 33.
			mechanic = Mechanic33Enless[idMechanicStage];
			var listType = new List<int>();
			var listknife = new List<int>();

			// These branches compare the current pattern against fixed entries of the same table,
			// so the table needs at least 33 entries. Entries are grouped in pairs that share
			// settings.
			if (mechanic.Contains(Mechanic33Enless[0]) || mechanic.Contains(Mechanic33Enless[1]))
			{
				listknife = new List<int> {13,15,17,8};
				// With knives {13, 15, 17, 8}, the last knife step switches to the single type 8.
				// The three earlier steps cycle the 17-type list, so one pattern lasts 3×17+1 = 52
				// stages.
				if(listknife[idknifeOld] == 8)
				{
					listType = new List<int>
					{
						8
					};
				}
				else
				{
					listType = new List<int>
					{
						1, 2, 9, 10, 11, 14, 19,
						3, 0, 6, 15, 22, 25,
						7, 13, 16, 24
					};
				}
			}

			else if (mechanic.Contains(Mechanic33Enless[2]) || mechanic.Contains(Mechanic33Enless[3]))
			{
				listknife = new List<int> {13,15,17,8};
				// Same knife list and the same switch to type 8 as the pair above, so these
				// patterns also last 52 visits.
				if(listknife[idknifeOld] == 8)
				{
					listType = new List<int>
					{
						8
					};
				}
				else
				{
					listType = new List<int>
					{
						1, 2, 9, 10, 11, 14, 19,
						3, 0, 6, 15, 22, 25,
						7, 13, 16, 24
					};
				}
			}

			else if (mechanic.Contains(Mechanic33Enless[4]) || mechanic.Contains(Mechanic33Enless[5]))
			{
				// Knives 13 and 15 over nine types: 18 visits per pattern.
				listknife = new List<int> {13,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[6]) || mechanic.Contains(Mechanic33Enless[7]))
			{
				// 12 knives over thirteen types: 13 visits per pattern.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[8]) || mechanic.Contains(Mechanic33Enless[9]))
			{
				// Knives 13 and 15 over thirteen types: 26 visits per pattern.
				listknife = new List<int> {13,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[10]) || mechanic.Contains(Mechanic33Enless[11]))
			{
				// Knives 13 and 14 over thirteen types: 26 visits per pattern.
				listknife = new List<int> {13,14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[12]))
			{
				// Four knife counts over thirteen types: 52 visits per pattern.
				listknife = new List<int> {13,14,15,16};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[13]) || mechanic.Contains(Mechanic33Enless[14]))
			{
				// Three knife counts over thirteen types: 39 visits per pattern.
				listknife = new List<int> {12,13,14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[15]) || mechanic.Contains(Mechanic33Enless[16]))
			{
				// One knife count over thirteen types: 13 visits per pattern.
				listknife = new List<int> {12};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[17]))
			{
				// Knives 14 and 15 over thirteen types: 26 visits per pattern.
				listknife = new List<int> {14,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19, 
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[18]) || mechanic.Contains(Mechanic33Enless[19]))
			{
				// Four knife counts over thirteen types: 52 visits per pattern.
				listknife = new List<int> {13,14,15,16};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[20]) || mechanic.Contains(Mechanic33Enless[21]))
			{
				// The knife counts step in the order 16, 12, 15, 14, not sorted, each over nine
				// types: 36 visits per pattern.
				listknife = new List<int> {16,12,15,14};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[22]) || mechanic.Contains(Mechanic33Enless[23]))
			{
				// Five knife counts from 12 to 16 over thirteen types: 65 visits, the longest
				// cycle in this table.
				listknife = new List<int> {12,13,14,15,16};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[24]) || mechanic.Contains(Mechanic33Enless[25]))
			{
				// Four knife counts over nine types: 36 visits per pattern.
				listknife = new List<int> {12,13,14,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[26]) || mechanic.Contains(Mechanic33Enless[27]))
			{
				// Three knife counts over thirteen types: 39 visits. The next pair uses the same
				// values.
				listknife = new List<int> {13,14,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[28]) || mechanic.Contains(Mechanic33Enless[29]))
			{
				listknife = new List<int> {13,14,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else if (mechanic.Contains(Mechanic33Enless[30]))
			{
				// One knife count over thirteen types: 13 visits per pattern.
				listknife = new List<int> {13};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}
			else if (mechanic.Contains(Mechanic33Enless[31]) || mechanic.Contains(Mechanic33Enless[32]))
			{
				// Four knife counts over thirteen types: 52 visits per pattern.
				listknife = new List<int> {12,13,14,15};
				listType = new List<int>
				{
					1, 2, 9, 10, 11, 14, 19,
					3, 0, 6, 15, 22, 25
				};
			}

			else
			{
				// Entries matching no pair get 10 knives with types 0 and 3.
				listknife = new List<int> {10};
				listType = new List<int>
				{
					0, 3
				};
			}


			_dataMonster.TypeObs = listType[typeObsOld];
			_dataMonster.CountKnife = listknife[idknifeOld];

			if (idknifeOld < listknife.Count - 1)
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idknifeOld++;
					typeObsOld = 0;
				}
			}
			else
			{
				if (typeObsOld < listType.Count - 1)
				{
					typeObsOld++;
				}
				else
				{
					idMechanicStage++;
					typeObsOld = 0;
					idknifeOld = 0;
				}
			}
		}

		else
		{
			// Reached only by stage numbers outside every branch above. No pattern is chosen, so
			// the label shows the default first pattern.
			_dataMonster.CountKnife = 9;
			// In C# the result of % keeps the sign of the left operand, so only a negative
			// CountStageFinish gives such a stageOld. This branch leaves all three cursors
			// untouched.
			_dataMonster.TypeObs = 22;
		}

		// On-screen labels showing the chosen pattern, obstacle type and knife count.
		CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextMechanic.text = "mechanic: " + mechanic;
		// These labels show the values chosen for this target; the cursor steps above only affect
		// the next call.
		CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextTypeObs.text = "________: h" + _dataMonster.TypeObs;
		CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextKnife.text = "sumKnife: " + _dataMonster.CountKnife;
		// Every multiple of five, including 0, is a boss stage. The reward and effect follow the
		// difficulty letter: E gives 10, M gives 30, anything else 50.
		if (stageOld % 5 == 0)
		{
			// The letter is tested as a substring of the chosen pattern, so a pattern holding both
			// E and M counts as E.
			if (mechanic.Contains("E"))
			{
				ExpBoss = 10;
				// MonsterPossition is still whatever it held on entry, so the announcement effect
				// appears where the new target is about to spawn.
				PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxFightBossEasy,
					MonsterPossition.position, Quaternion.identity);
				// BossDefeat records the rarity tier handed out when this boss is beaten.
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
				// Any boss pattern with neither E nor M, including the default pattern, gets the
				// hard reward, effect and tier.
				ExpBoss = 50;
				PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool.FxFightBossHard,
					MonsterPossition.position, Quaternion.identity);
				BossDefeat = Config.LegendaryBoss;
			}

			// The background stays grey for 1.5 s while the announcement plays. The coroutine
			// yields here, so the target spawns only after the flash ends.
			SoundController.PlaySoundEffect(LoadRefSounds.Ins.SoundControllerTmp.boss_fight1, 1f);
			BackGround.color = Color.gray;
			yield return new WaitForSeconds(1.5f);
			// If the coroutine is stopped during the wait, this line never runs and the background
			// stays grey.
			BackGround.color = Color.white;
		}


		// Boss monster selection by stage and sub-tier. MonsterPossition is replaced by the
		// spawned instance, so the later tween and InitData act on the new monster rather than the
		// spawn point.
		if (stageOld == 5 || stageOld == 65 || stageOld == 95)
		{
			// E1/E2 are tested before E3 and M1/M2 before M3, so a pattern holding both E1 and E3
			// spawns the E1 monster. Stage 35 has its own branch further down, although its
			// settings above came from the stage-5 table.
			if (mechanic.Contains("E1") || mechanic.Contains("E2"))
			{
				// Spawn's result replaces MonsterPossition, so the next call places its effect and
				// target at this monster's position.
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._04Monster_Conigo,
					MonsterPossition.position, Quaternion.identity);
				// _hitAudioClip keeps this boss's hit sound until another branch assigns a new
				// one.
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Conigo;
				// IdKnifeActive is used as the DataShop index when the boss name is shown at the
				// end, so each boss must map to an existing entry.
				_dataMonster.IdKnifeActive = 203;
			}

			else if (mechanic.Contains("E3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._34Monster_Rathish,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Rathish;
				_dataMonster.IdKnifeActive = 233;
			}

			else if (mechanic.Contains("M1") || mechanic.Contains("M2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._38Monster_Buzziness,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Buzziness;
				// M1 and M2 share one monster and one shop index on these stages.
				_dataMonster.IdKnifeActive = 237;
			}

			else if (mechanic.Contains("M3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._40Monster_Baskirator,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Baskirator;
				_dataMonster.IdKnifeActive = 239;
			}

			else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._23Monster_DeadlySkull,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_DeadlySkull;
				_dataMonster.IdKnifeActive = 222;
			}

			else if (mechanic.Contains("H3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._46Monster_Gosht_1,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Turthorn;
				_dataMonster.IdKnifeActive = 227;
				// H3 is the only boss that requests a repeat of the stage.
				_repeatStage = 1;
				_isRepeatStage = true;
			}

			else
			{
				// A boss pattern with no matching sub-tier spawns the stage's default monster and
				// keeps the previous hit sound and IdKnifeActive.
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}
		else if (stageOld == 10 || stageOld == 40 || stageOld == 70 || stageOld == 100 || stageOld == 0)
		{
			if (mechanic.Contains("E1") || mechanic.Contains("E2"))
			{
				// Range(0, 100) on ints returns 0 to 99, so values above 50 (51 to 99) give MadBug
				// 49% of the time and KumbaHumba 51%.
				if (UnityEngine.Random.Range(0, 100) > 50)
				{
					// Both monsters share a hit sound but have different IdKnifeActive values, so
					// the closing label names whichever one was drawn.
					MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._21Monster_MadBug,
						MonsterPossition.position, Quaternion.identity);
					_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_MadBugKumbaHumba;
					_dataMonster.IdKnifeActive = 220;
				}
				else
				{
					MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._24Monster_KumbaHumba,
						MonsterPossition.position, Quaternion.identity);
					_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_MadBugKumbaHumba;
					_dataMonster.IdKnifeActive = 223;
				}
			}

			else if (mechanic.Contains("E3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._14Monster_KingGondor,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_KingGondor;
				_dataMonster.IdKnifeActive = 213;
			}

			else if (mechanic.Contains("M1") || mechanic.Contains("M2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._05Monster_Hishona,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Hishona;
				_dataMonster.IdKnifeActive = 204;
			}

			else if (mechanic.Contains("M3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._09Monster_Bakeku,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Bakeku;
				_dataMonster.IdKnifeActive = 208;
			}

			else if (mechanic.Contains("H1") || mechanic.Contains("H2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._41Monster_Vegettien,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Vegettien;
				_dataMonster.IdKnifeActive = 240;
			}

			else if (mechanic.Contains("H3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._32Monster_Pumpinpok,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Pumpinpok;
				_dataMonster.IdKnifeActive = 231;
			}

			else
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}

		else if (stageOld == 15 || stageOld == 45 || stageOld == 75)
		{
			// Every sub-tier here has its own monster. A pattern with none of these six sub-tiers,
			// H3 for instance, takes the default monster.
			if (mechanic.Contains("E1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._02Monster_Datara,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Datara;
				_dataMonster.IdKnifeActive = 201;
			}

			else if (mechanic.Contains("E2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._03Monster_Kamaosy,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Kamaosy;
				_dataMonster.IdKnifeActive = 202;
			}

			else if (mechanic.Contains("E3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._33Monster_Carretor,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Carretor;
				_dataMonster.IdKnifeActive = 232;
			}

			else if (mechanic.Contains("M1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._26Monster_Hardy,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Hardy;
				_dataMonster.IdKnifeActive = 225;
			}

			else if (mechanic.Contains("M2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._42Monster_VolloGol,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_VolloGol;
				_dataMonster.IdKnifeActive = 241;
			}

			else if (mechanic.Contains("H1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._18Monster_GloomyTree,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_GloomyTree;
				_dataMonster.IdKnifeActive = 217;
			}

			else if (mechanic.Contains("H2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._44Monster_Tenyssyral,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Tenyssyral;
				_dataMonster.IdKnifeActive = 243;
			}

			else
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}

		else if (stageOld == 20 || stageOld == 50 || stageOld == 80)
		{
			// There is no M2, M3, H2 or H3 entry on these stages, so such patterns take the
			// default monster.
			if (mechanic.Contains("E1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._25Monster_FloodyEye,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_FloodyEye;
				_dataMonster.IdKnifeActive = 224;
			}

			else if (mechanic.Contains("E2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._43Monster_Mosnooc,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Mosnooc;
				_dataMonster.IdKnifeActive = 242;
			}

			else if (mechanic.Contains("E3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._35Monster_DemonEggys,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_DemonEggys;
				_dataMonster.IdKnifeActive = 234;
			}

			else if (mechanic.Contains("M1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._10Monster_Nueta,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Nueta;
				_dataMonster.IdKnifeActive = 209;
			}

			else if (mechanic.Contains("H1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._36Monster_Strawdem,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Strawdem;
				_dataMonster.IdKnifeActive = 235;
			}

			else
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}

		else if (stageOld == 25 || stageOld == 55 || stageOld == 85)
		{
			// There is no M3, H2 or H3 entry on these stages.
			if (mechanic.Contains("E1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._08Monster_Botchi,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Botchi;
				_dataMonster.IdKnifeActive = 207;
			}

			else if (mechanic.Contains("E2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._39Monster_GolemmEgg,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_GolemmEgg;
				_dataMonster.IdKnifeActive = 238;
			}

			else if (mechanic.Contains("E3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._45Monster_SmallFooter,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_SmallFooter;
				_dataMonster.IdKnifeActive = 244;
			}

			else if (mechanic.Contains("M1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._20Monster_Schizo,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Schizo;
				_dataMonster.IdKnifeActive = 219;
			}

			else if (mechanic.Contains("M2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._12Monster_Medalion,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Medalion;
				_dataMonster.IdKnifeActive = 211;
			}

			else if (mechanic.Contains("H1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._37Monster_Melonista,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Melonista;
				_dataMonster.IdKnifeActive = 236;
			}

			else
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}

		else if (stageOld == 30 || stageOld == 60 || stageOld == 90)
		{
			// Only E1, E2, M1 and H1 have their own monster on these stages.
			if (mechanic.Contains("E1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._27Monster_GiantFang,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_GiantFang;
				_dataMonster.IdKnifeActive = 226;
			}

			else if (mechanic.Contains("E2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._22Monster_LeafReptile,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_LeafReptile;
				_dataMonster.IdKnifeActive = 221;
			}

			else if (mechanic.Contains("M1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._17Monster_Timebae,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Timebae;
				_dataMonster.IdKnifeActive = 216;
			}

			else if (mechanic.Contains("H1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._30Monster_Octobraino,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Octobraino;
				_dataMonster.IdKnifeActive = 229;
			}

			else
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}

		else if (stageOld == 35)
		{
			// Stage 35 gets nine sub-tiers of its own instead of sharing the stage-5 list with 65
			// and 95.
			if (mechanic.Contains("E1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._06Monster_Ittanno,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Ittanno;
				_dataMonster.IdKnifeActive = 205;
			}

			else if (mechanic.Contains("E2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._01Monster_Metano,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Metano;
				_dataMonster.IdKnifeActive = 200;
			}

			else if (mechanic.Contains("E3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._07Monster_Konysha,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Konysha;
				_dataMonster.IdKnifeActive = 206;
			}

			else if (mechanic.Contains("M1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._15Monster_Lorbess,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Lorbess;
				_dataMonster.IdKnifeActive = 214;
			}

			else if (mechanic.Contains("M2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._11Monster_Deboar,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Deboar;
				_dataMonster.IdKnifeActive = 210;
			}

			else if (mechanic.Contains("M3"))
			{
				// M3 here spawns the same LeafReptile, with the same hit sound and IdKnifeActive
				// 221, as E2 on stages 30, 60 and 90.
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._22Monster_LeafReptile,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_LeafReptile;
				_dataMonster.IdKnifeActive = 221;
			}

			else if (mechanic.Contains("H1"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._29Monster_FatalFish,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_FatalFish;
				_dataMonster.IdKnifeActive = 228;
			}

			else if (mechanic.Contains("H2"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._13Monster_Lescottly,
					MonsterPossition.position, Quaternion.identity);
				// This boss reuses the FatalFish hit sound.
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_FatalFish;
				_dataMonster.IdKnifeActive = 212;
			}

			else if (mechanic.Contains("H3"))
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(LoadRefPrefaps.Ins.PrefabsPool._31Monster_Drago,
					MonsterPossition.position, Quaternion.identity);
				_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Drago;
				_dataMonster.IdKnifeActive = 230;
			}

			else
			{
				MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
					Quaternion.identity);
			}
		}

		else
		{
			// Regular stages spawn the default monster with the wood hit sound. IdKnifeActive is
			// left as it was, so the boss label below shows the last value set.
			MonsterPossition = PrefabsPoolControl.SpawnPool.Spawn(_dataMonster.Monster, MonsterPossition.position,
				Quaternion.identity);
			// Every multiple of five from 0 to 95 is taken by a branch above, so only non-boss
			// stages reach here, and each of them sets the hit sound back to Hit_Wood.
			_hitAudioClip = LoadRefSounds.Ins.SoundControllerTmp.Hit_Wood;
		}

		// Stops any tween still running on this transform, so the scale-in below starts from 0.68
		// and is not overridden.
		MonsterPossition.DOKill();
		// The two-argument Vector3 leaves z at 0, so the scale-in also grows z from 0 to 1.
		MonsterPossition.localScale = new Vector3(0.68f, 0.68f);
		// Scales from 0.68 to full size over 0.31 s, and SpawnKnife runs when the scale finishes.
		MonsterPossition.DOScale(Vector3.one, 0.31f).SetAutoKill(true).OnComplete(SpawnKnife);
		// Waits the same 0.31 s as the tween, so InitData runs after the target reaches full size.
		yield return new WaitForSeconds(0.31f);
		// The monster receives the pattern and obstacle type only after the spawn and scale-in. It
		// must have a MonsterController component.
		MonsterPossition.GetComponent<MonsterController>().InitData(mechanic, _dataMonster.TypeObs);
		// Set only after the target is initialised, so anything gated on _isNext sees a ready
		// monster.
		_isNext = true;
		// Single-player and PvP use different scene panels for the stage label.
		if (!ModeMulltil)
		{
			// The name is read from DataShop.DataShop at index IdKnifeActive, so the label follows
			// whichever value the boss branches last assigned.
			CanvasController.Ins.GameScence.GetComponent<GameScenceController>().TextCurrentStage.text =
				"Boss: " + DataShop.DataShop[_dataMonster.IdKnifeActive].NameBoss;
		}
		else
		{
			// GameScencePvp carries its own GameScenceController alongside
			// GameScencePvpController, so the same label field exists on both panels.
			CanvasController.Ins.GameScencePvp.GetComponent<GameScenceController>().TextCurrentStage.text =
				"Boss: " + DataShop.DataShop[_dataMonster.IdKnifeActive].NameBoss;
		}
	}
}
