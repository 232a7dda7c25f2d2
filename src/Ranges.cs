/*
 * Holds zones on the 0 to 1 scale, each carrying a Value. A list kept sorted by Lower lets lookups
 * stop early, and a queried point can fall in several overlapping zones. Helpers return the
 * smallest or largest Value among the matching zones, or across all zones.
 */
using UnityEngine;
using System.Collections.Generic;

// sert à avoir des valeurs fixées par zones et ne pas commencer à 0

[System.Serializable]
public class Range //sert à définir les zones entre 0 et 1
{
  [Tooltip("Valeur basse de la zone entre 0 et 1 et doit être plus basse que la valeur haute de la zone")]
  public float Lower;
  public float Upper;
  public float Value;


  public bool IsValueInside(float v)
  {
    // The interval is half-open: with Lower 0.2 and Upper 0.5, a query of 0.5 is outside.
    return v >= Lower && v < Upper;
  }

  public static int CompareByLower(Range left, Range right)
  {
    if (left.Lower < right.Lower)
      return -1;
    if (left.Lower > right.Lower)
      return 1;
    else return 0;
  }

  public static int CompareByUpper(Range left, Range right)
  {
    // This orders by Upper from largest to smallest, the reverse of CompareByLower.
    if (left.Upper < right.Upper)
      return 1;
    if (left.Upper > right.Upper)
      return -1;
    else return 0;
  }

  public float MeanIntervalle()
  {
    return (Lower + Upper) / 2;

  }

}
[System.Serializable]
public class Ranges
{
  /// <summary>
  /// Starts unsorted so that the first read sorts the list; assigning a new list clears the flag.
  /// </summary>
  private bool _isSorted = false;
  public List<Range> rangeSortedList;
  public List<Range> RangeSortedList
  {
    get
    {
      if (!_isSorted)
      {
        Sort();
      }
      return rangeSortedList;
    }
    set
    {
      rangeSortedList = value;
      _isSorted = false;
    }
  }

  public void Sort()
  {
    rangeSortedList.Sort(Range.CompareByLower);
    _isSorted = true;
  }

  public void Add(Range range)
  {
    // Reading RangeSortedList sorts first if needed. Inserting before the first larger Lower keeps
    // the list ordered, and equal Lowers go after the existing ones.
    for (int i = 0; i < RangeSortedList.Count; i++)
    {
      if (range.Lower < RangeSortedList[i].Lower)
      {
        RangeSortedList.Insert(i, range);
        return;
      }
    }
    RangeSortedList.Add(range);
  }


  public List<Range> GetRanges(float value)
  {
    List<Range> ranges = new List<Range>();
    foreach (Range range in RangeSortedList )
    {
      // Because the list is sorted by Lower, no later zone can contain value once one starts above
      // it.
      if(range.Lower> value)
      {
        return ranges;
      }
      else 
        if(range.IsValueInside(value))
      {
        ranges.Add(range);
      }
    }
    return ranges;
  }

  public float GetMinValue(float value)
  {
    List<Range> ranges = GetRanges(value);
    float min = Mathf.Infinity;
    if (ranges.Count == 0)
    {
      // With no matching zone, Infinity is returned, while GetMaxValue returns 0 in the same case.
      return min;
    }
    foreach (Range range in ranges)
    {
      if (range.Value < min)
      {
        min = range.Value;
      }
    }
    return min;
  }
  public float GetMaxValue(float value)
  {
    List<Range> ranges = GetRanges(value);
    if (ranges.Count == 0)
    {
      return 0;
    }
    float max = Mathf.NegativeInfinity;
    foreach (Range range in ranges)
    {
      if (range.Value > max)
      {
        max = range.Value;
      }
    }
    return max;
  }

  public float GetSmallestValue() //returns the smallest value of all ranges
  {
    float min = Mathf.Infinity;
    foreach (Range range in RangeSortedList )
    {
      if (range.Value < min)
      {
        min = range.Value;
      }
    }
    return min;
  }

  public float GetGreatestValue() //returns the greatest value of all ranges
  {
    float max = Mathf.NegativeInfinity;
    foreach (Range range in RangeSortedList)
    {
      if (range.Value > max)
      {
        max = range.Value;
      }
    }
    return max;
  }

  public Range GetSmallestValueRange()
  {
    float min = Mathf.Infinity;
    Range minimalValueRange = null;
    // This reads the field directly, so no sort is triggered. The result is null when the list is
    // empty.
    foreach (Range range in rangeSortedList)
    {
      if (range.Value < min)
      {
        min = range.Value;
        minimalValueRange = range;
      }
    }
    return minimalValueRange;
  }
}
