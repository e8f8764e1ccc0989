/*
 * Maps each water level to display and gameplay data: localization keys, danger coloring, height
 * offset, and whether to show decorations or emissions. It also steps between levels in the fixed
 * order None, Low, Medium, High. Values outside the four named levels throw in ColorizeDanger,
 * GetHeightOffset and GetHigherLevelsInclusive. GetNext and GetPrevious map them to None instead,
 * and the boolean checks treat them as any level other than None.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Water
{
    public static class WaterLevelExtensions
    {
        public static LocaKey ToNameLocaKey(this WaterLevel waterLevel)
        {
            // The key uses the enum member name, so Medium gives "waterLevels.Medium".
            return new LocaKey(TableReferenceId.World, $"waterLevels.{waterLevel}");
        }
        
        public static LocaKey ToDangerLocaKey(this WaterLevel waterLevel)
        {
            // For Medium the key is "waterLevels.Medium.danger".
            return new LocaKey(TableReferenceId.World, $"waterLevels.{waterLevel}.danger");
        }

        public static bool HasDanger(this WaterLevel waterLevel)
        {
            // Every level except None counts as dangerous.
            return waterLevel != WaterLevel.None;
        }

        public static string ColorizeDanger(this WaterLevel waterLevel, string value)
        {
            // Each level gets a stronger color: none for None, base light for Low, orange for
            // Medium and red for High.
            return waterLevel switch
            {
                WaterLevel.None => value,
                WaterLevel.Low => value.ToBaseLight(),
                WaterLevel.Medium => value.ToOrange(),
                WaterLevel.High => value.ToRed(),
                _ => throw new ArgumentOutOfRangeException(nameof(waterLevel), waterLevel, null)
            };
        }
        
        public static WaterLevel GetNext(this WaterLevel waterLevel)
        {
            // High saturates, so calling GetNext repeatedly from None reaches High in three steps
            // and then stays there.
            return waterLevel switch
            {
                WaterLevel.None => WaterLevel.Low,
                WaterLevel.Low => WaterLevel.Medium,
                WaterLevel.Medium => WaterLevel.High,
                WaterLevel.High => WaterLevel.High,
                _ => WaterLevel.None,
            };
        }

        public static WaterLevel GetPrevious(this WaterLevel waterLevel)
        {
            // None is the floor; for example, Medium goes to Low and then to None.
            return waterLevel switch
            {
                WaterLevel.None => WaterLevel.None,
                WaterLevel.Low => WaterLevel.None,
                WaterLevel.Medium => WaterLevel.Low,
                WaterLevel.High => WaterLevel.Medium,
                _ => WaterLevel.None,
            };
        }
        
        public static float GetHeightOffset(this WaterLevel waterLevel)
        {
            // The vertical offset grows with the level: 0, 0.15, 0.3 and 0.5 for None to High.
            return waterLevel switch
            {
                WaterLevel.None => 0f,
                WaterLevel.Low => 0.15f,
                WaterLevel.Medium => 0.3f,
                WaterLevel.High => 0.5f,
                _ => throw new ArgumentOutOfRangeException(nameof(waterLevel), waterLevel, null)
            };
        }
        
        public static bool ShouldShowDecoration(this WaterLevel waterLevel)
        {
            // Decorations stay visible only while the water is at None or Low.
            return waterLevel switch
            {
                WaterLevel.None => true,
                WaterLevel.Low => true,
                _ => false,
            };
        }
        
        /// <summary>
        /// Any water at all, from Low upward, turns emissions off.
        /// </summary>
        public static bool ShouldDisableEmissions(this WaterLevel waterLevel)
        {
            return waterLevel != WaterLevel.None;
        }
        
        public static IEnumerable<WaterLevel> GetHigherLevelsInclusive(this WaterLevel waterLevel)
        {
            // Yields the given level and every level above it, from low to high; for example, Low
            // yields Low, Medium and High. The body is an iterator, so the exception for an
            // unknown level is thrown when the sequence is enumerated, not when the method is
            // called.
            switch (waterLevel)
            {
                case WaterLevel.None:
                    yield return WaterLevel.None;
                    yield return WaterLevel.Low;
                    yield return WaterLevel.Medium;
                    yield return WaterLevel.High;
                    break;
                case WaterLevel.Low:
                    yield return WaterLevel.Low;
                    yield return WaterLevel.Medium;
                    yield return WaterLevel.High;
                    break;
                case WaterLevel.Medium:
                    yield return WaterLevel.Medium;
                    yield return WaterLevel.High;
                    break;
                case WaterLevel.High:
                    yield return WaterLevel.High;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(waterLevel), waterLevel, null);
            }
        }
    }
}
