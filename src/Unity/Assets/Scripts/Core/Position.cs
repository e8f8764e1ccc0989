/*
 * Represents axial hex-grid coordinates (R, Q) as interned objects. Of is the only creation path
 * and caches one object per coordinate pair, so equality and hashing can rely on reference
 * identity. Neighbour steps, offsets and arithmetic all return interned positions, and each
 * instance caches its one-hex neighbours lazily. The nested cube form is used only for line
 * drawing, which samples a linear interpolation and rounds the samples back to hexes. The
 * extension class builds rings and filled areas around one position or a set of positions by
 * scanning a bounding box and filtering candidates with DistanceTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core
{
  public class Position
  {
    public readonly int R;
    public readonly int Q;

    private Position _downRight;
    private Position _downLeft;
    private Position _upRight;
    private Position _upLeft;
    private Position _left;
    private Position _right;
    private IList<Position> _neighbouringPositions;

    /// <summary>
    /// Computed once in the constructor; it stays valid because R and Q are readonly.
    /// </summary>
    private readonly int _hashcode;

    private Position(int r, int q)
    {
      R = r;
      Q = q;

      // The * binds tighter than ^, so this is (R * 397) ^ Q; for R = 1 and Q = 2 it gives 397 ^ 2
      // = 399.
      _hashcode = R.GetHashCode() * 397 ^ Q.GetHashCode();
    }

    /// <summary>
    /// Interning cache keyed by R, then by Q. Of adds entries and nothing in this class removes
    /// them, so it grows with each distinct coordinate requested.
    /// </summary>
    private static readonly IDictionary<int, IDictionary<int, Position>> Instances =
      new Dictionary<int, IDictionary<int, Position>>();

    /// <summary>
    /// Static initializers run in textual order, so Instances must stay declared above this line;
    /// otherwise Of would run against a null cache.
    /// </summary>
    public static readonly Position Origin = Of(0, 0);

    /// <summary>
    /// Up* steps add 1 to R and Down* steps subtract 1 from R. Left and Right change only Q.
    /// DownRight also adds to Q and UpLeft also subtracts from it. Each property caches its one-hex
    /// step after first access.
    /// </summary>
    public Position DownRight => _downRight ??= GoDownRight(1);

    public Position GoDownRight(int hexes) => Of(R - hexes, Q + hexes);

    public Position DownLeft => _downLeft ??= GoDownLeft(1);

    public Position GoDownLeft(int hexes) => Of(R - hexes, Q);

    public Position UpRight => _upRight ??= GoUpRight(1);

    public Position GoUpRight(int hexes) => Of(R + hexes, Q);

    public Position UpLeft => _upLeft ??= GoUpLeft(1);

    public Position GoUpLeft(int hexes) => Of(R + hexes, Q - hexes);

    public Position Left => _left ??= GoLeft(1);

    public Position GoLeft(int hexes) => Of(R, Q - hexes);

    public Position Right => _right ??= GoRight(1);

    public Position GoRight(int hexes) => Of(R, Q + hexes);

    public int DistanceTo(Position other)
    {
      // Half the sum of the three cube-coordinate differences; from (0,0) to (2,-1) this is (2 + 1
      // + 1) / 2 = 2.
      return (Math.Abs(R - other.R) + Math.Abs(R + Q - other.R - other.Q) + Math.Abs(Q - other.Q)) / 2;
    }

    /// <summary>
    /// Same formula as above, but the target needs no interned Position, so area scans can test a
    /// candidate before calling Of.
    /// </summary>
    public int DistanceTo(int r, int q)
    {
      // Taken from https://www.redblobgames.com/grids/hexagons/#distances-axial
      return (Math.Abs(R - r) + Math.Abs(R + Q - r - q) + Math.Abs(Q - q)) / 2;
    }

    public static IEnumerable<Position> GetLinePositions(Position start, Position end)
    {
      var cubeStart = CubePosition.FromHex(start);
      var cubeEnd = CubePosition.FromHex(end);
      // Takes 100 samples per hex of distance so that no hex on the line is skipped; a distance of
      // 2 gives N = 200 and 201 samples at t = i / 200. When start equals end, N is 0 and the
      // single sample at t = 0 yields start.
      var N = start.DistanceTo(end) * 100f;
      // The set drops the many samples that round to the same hex.
      var results = new HashSet<Position>();
      for (int i = 0; i <= N; i++)
      {
        CubePosition cubeCoord = CubeLerp(cubeStart, cubeEnd, N == 0 ? 0f : 1.0f / N * i);
        results.Add(CubeToHex(cubeCoord));
      }

      return results;
    }

    private static CubePosition CubeLerp(CubePosition a, CubePosition b, float t)
    {
      var xPos = a.X + (b.X - a.X) * t;
      var yPos = a.Y + (b.Y - a.Y) * t;
      var zPos = a.Z + (b.Z - a.Z) * t;

      return new CubePosition(xPos, yPos, zPos);
    }

    /// <summary>
    /// Cube X is Q and cube Z is R, so the hex is rebuilt as Of(Z, X) and Y is ignored. Math.Round
    /// rounds halves to even by default, so a coordinate of exactly 0.5 becomes 0.
    /// </summary>
    private static Position CubeToHex(CubePosition cube)
    {
      var xPos = (int) Math.Round(cube.X);
      var zPos = (int) Math.Round(cube.Z);
      return Of(zPos, xPos);
    }

    public readonly struct CubePosition
    {
      public readonly float X;
      public readonly float Y;
      public readonly float Z;

      public CubePosition(float x, float y, float z)
      {
        X = x;
        Y = y;
        Z = z;
      }

      /// <summary>
      /// Cube coordinates satisfy x + y + z = 0, so y is derived from Q and R.
      /// </summary>
      public static CubePosition FromHex(Position hex)
      {
        int x = hex.Q;
        int z = hex.R;
        int y = -x - z;

        return new CubePosition(x, y, z);
      }
    }

    /// <summary>
    /// Draws an index with the hex count of the filled area as its bound, then walks WithinDistance
    /// until it reaches that index.
    /// </summary>
    public Position RandomWithinDistance(int distance)
    {
      var index = Util.Randomness.Random.Range(0, NumberOfPositionsWithinDistance(distance));
      var i = 0;
      foreach (var position in this.WithinDistance(distance))
      {
        if (i == index)
        {
          return position;
        }

        i++;
      }

      // Reached only if the drawn index is not less than the number of positions that
      // WithinDistance yields.
      throw new Exception("No position found, this should not happen");
    }

    private static int NumberOfPositionsWithinDistance(int distance)
    {
      // Hex count of a filled hexagon of radius d, which is 1 + 6 * (1 + 2 + ... + d); for d = 2
      // this is 12 + 6 + 1 = 19.
      return 3 * distance * distance + 3 * distance + 1;
    }

    public IEnumerable<Position> RandomNeighbouringPositions
    {
      get
      {
        // Chooses between two fixed orders, the second being the exact reverse of the first; both
        // yield each of the six neighbours once.
        if (0.5f.Evaluate())
        {
          yield return Left;
          yield return DownLeft;
          yield return DownRight;
          yield return Right;
          yield return UpRight;
          yield return UpLeft;
        }
        else
        {
          yield return UpLeft;
          yield return UpRight;
          yield return Right;
          yield return DownRight;
          yield return DownLeft;
          yield return Left;
        }
      }
    }

    public IList<Position> NeighbouringPositions
    {
      get
      {
        // Built once and cached, and the same list instance is returned on every call, so changes
        // made through it persist for later callers.
        return _neighbouringPositions ??= new List<Position>(6)
        {
          Left,
          DownLeft,
          DownRight,
          Right,
          UpRight,
          UpLeft
        };
      }
    }

    /// <summary>
    /// Maps a Direction to the cached one-step property; any value outside the six named members
    /// throws.
    /// </summary>
    public Position GetNeighbour(Direction direction)
    {
      return direction switch
      {
        Direction.Right => Right,
        Direction.DownRight => DownRight,
        Direction.DownLeft => DownLeft,
        Direction.Left => Left,
        Direction.UpLeft => UpLeft,
        Direction.UpRight => UpRight,
        _ => throw new ArgumentOutOfRangeException(nameof(direction), direction, null)
      };
    }

    /// <summary>
    /// Component-wise difference returned as an interned position, so b + (a - b) gives back a.
    /// </summary>
    public static Position operator -(Position self, Position other)
    {
      return Of(self.R - other.R, self.Q - other.Q);
    }

    public static Position operator +(Position self, Position other)
    {
      return Of(self.R + other.R, self.Q + other.Q);
    }

    /// <summary>
    /// Reference equality is enough because the constructor is private and Of hands out one
    /// instance per coordinate pair.
    /// </summary>
    public override bool Equals(object obj)
    {
      return obj != null && ReferenceEquals(this, obj);
    }

    /// <summary>
    /// Handles null on either side; a null second operand falls through to Equals, which returns
    /// false.
    /// </summary>
    public static bool operator ==(Position first, Position second)
    {
      if (first is null)
      {
        return second is null;
      }

      return first.Equals(second);
    }

    public static bool operator !=(Position obj1, Position obj2)
    {
      return !(obj1 == obj2);
    }

    public override int GetHashCode()
    {
      return _hashcode;
    }

    public override string ToString()
    {
      return $"{R}/{Q}";
    }

    /// <summary>
    /// Looks up the R bucket, creating it on first use, then the Q entry, so repeated calls with
    /// the same pair return the same object.
    /// </summary>
    public static Position Of(int r, int q)
    {
      if (!Instances.TryGetValue(r, out IDictionary<int, Position> qCache))
      {
        qCache = new Dictionary<int, Position>();
        Instances[r] = qCache;
      }

      if (!qCache.TryGetValue(q, out Position result))
      {
        result = new Position(r, q);
        qCache[q] = result;
      }

      return result;
    }

    /// <summary>
    /// Caches one array per position, so ToDto returns the same array each time it is called for
    /// that position.
    /// </summary>
    private static readonly IDictionary<Position, int[]> DtoInstances = new Dictionary<Position, int[]>();

    /// <summary>
    /// Reads elements 0 and 1 as R and Q, the layout that ToDto produces.
    /// </summary>
    public static Position Of(int[] dto)
    {
      return Of(dto[0], dto[1]);
    }

    public int[] ToDto()
    {
      if (DtoInstances.TryGetValue(this, out int[] result))
      {
        return result;
      }

      // The cached array is shared, so writes to it would change what later ToDto calls return.
      int[] array = {R, Q};
      DtoInstances.Add(this, array);
      return array;
    }
  }

  public static class PositionAreaExtensions
  {
    /// <summary>
    /// Selects how the bounding scan filters candidates: an exact ring, a filled area, or a filled
    /// area minus the source positions.
    /// </summary>
    private enum DistanceType
    {
      At,
      Within,
      WithinWithoutSelf
    }

    public static IEnumerable<Position> AtDistance(this Position position, int radius)
    {
      if (radius == 0)
      {
        return new[] {position};
      }

      // Wrapping the position in a one-element set reduces the general ring scan to the ring
      // around this one position.
      return AtDistance(new[] {position}, radius);
    }

    public static IEnumerable<Position> WithinDistance(this Position position, int distance)
    {
      // Radii 0 and 1 are answered directly. Larger radii scan the (2d + 1) by (2d + 1) axial box
      // and keep the cells in range, so d = 2 tests 25 candidates and yields 19. A negative
      // distance leaves the box empty and yields nothing.
      switch (distance)
      {
        case 0:
          yield return position;

          break;
        case 1:
          yield return position;
          // Yields the center first, then the six neighbours in NeighbouringPositions order.
          for (int i = 0; i < position.NeighbouringPositions.Count; i++)
          {
            yield return position.NeighbouringPositions[i];
          }

          break;
        default:
          var minR = position.R - distance;
          var maxR = position.R + distance;
          var minQ = position.Q - distance;
          var maxQ = position.Q + distance;

          for (int r = minR; r <= maxR; r++)
          {
            for (int q = minQ; q <= maxQ; q++)
            {
              // Tests the raw coordinates first, so only cells that pass are interned through Of.
              if (position.DistanceTo(r, q) <= distance)
              {
                yield return Position.Of(r, q);
              }
            }
          }

          break;
      }
    }

    /// <summary>
    /// ToArray materialises the input once, because the scan iterates it once for the bounds and
    /// again for every candidate cell.
    /// </summary>
    public static IEnumerable<Position> AtDistance(this IEnumerable<Position> positions, int radius) =>
      positions.ToArray().Distance(radius, DistanceType.At);

    public static IEnumerable<Position> WithinDistance(this IEnumerable<Position> positions, int distance) =>
      positions.ToArray().Distance(distance, DistanceType.Within);

    public static IEnumerable<Position> WithinDistanceWithoutSelf(this IEnumerable<Position> positions, int radius)
    {
      return positions.ToArray().Distance(radius, DistanceType.WithinWithoutSelf);
    }

    /// <summary>
    /// Averages R and Q as floats and rounds each with Mathf.RoundToInt, which sends halves to the
    /// even integer; for (0,0) and (1,0) the average R is 0.5, which becomes 0.
    /// </summary>
    public static Position Center(this IEnumerable<Position> positions)
    {
      float sumQ = 0;
      float sumR = 0;
      int count = 0;
      foreach (var position in positions)
      {
        sumQ += position.Q;
        sumR += position.R;
        count++;
      }

      if (count == 0)
      {
        throw new ArgumentException("must not be empty", nameof(positions));
      }

      return Position.Of(UnityEngine.Mathf.RoundToInt(sumR / count),
        UnityEngine.Mathf.RoundToInt(sumQ / count));
    }

    private static IEnumerable<Position> Distance(this Position[] positions, int radius, DistanceType distanceType)
    {
      // With an empty input these sentinels stay in place. For ordinary radii the scan ranges then
      // run from near int.MaxValue up to near int.MinValue, so nothing is yielded.
      var minR = int.MaxValue;
      var maxR = int.MinValue;
      var minQ = int.MaxValue;
      var maxQ = int.MinValue;
      foreach (var position in positions)
      {
        minR = UnityEngine.Mathf.Min(position.R, minR);
        maxR = UnityEngine.Mathf.Max(position.R, maxR);
        minQ = UnityEngine.Mathf.Min(position.Q, minQ);
        maxQ = UnityEngine.Mathf.Max(position.Q, maxQ);
      }

      return Distance(positions, radius, minR, maxR, minQ, maxQ, distanceType);
    }

    private static IEnumerable<Position> Distance(this Position[] positions, int radius, int minR, int maxR, int minQ,
      int maxQ, DistanceType distanceType)
    {
      // Scans the bounding box of all sources, grown by radius on every side, row by row in
      // ascending R and then Q. Every cell within radius of some source lies inside this box,
      // because the distance is never less than the R or Q difference.
      for (var r = minR - radius; r <= maxR + radius; r++)
      {
        for (var q = minQ - radius; q <= maxQ + radius; q++)
        {
          var current = Position.Of(r, q);
          switch (distanceType)
          {
            case DistanceType.At:
              // A cell is on the ring only if some source is exactly radius away and no source is
              // closer. For adjacent sources A and B with radius 1, B is 1 from A but 0 from
              // itself, so B is excluded.
              bool match = false;
              for (int i = 0; i < positions.Length; i++)
              {
                var distance = positions[i].DistanceTo(current);
                if (distance < radius)
                {
                  match = false;
                  break;
                }

                if (distance == radius)
                {
                  match = true;
                }
              }

              if (match)
              {
                yield return current;
              }

              break;
            case DistanceType.Within:
              for (int i = 0; i < positions.Length; i++)
              {
                // Yields as soon as any source is in range, so each cell appears once even when
                // several sources cover it.
                if (positions[i].DistanceTo(current) <= radius)
                {
                  yield return current;
                  break;
                }
              }

              break;
            case DistanceType.WithinWithoutSelf:
              bool currentIsWithin = false;
              for (int i = 0; i < positions.Length; i++)
              {
                var distance = positions[i].DistanceTo(current);
                if (distance <= radius)
                {
                  currentIsWithin = true;
                }

                // A cell that is itself a source is excluded whatever other sources it lies near,
                // hence the break.
                if (distance == 0)
                {
                  currentIsWithin = false;
                  break;
                }
              }

              if (currentIsWithin)
              {
                yield return current;
              }

              break;
            default:
              throw new ArgumentOutOfRangeException(nameof(distanceType), distanceType, null);
          }
        }
      }
    }
  }
}
