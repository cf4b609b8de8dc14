namespace ProgressBar.Utils
{
  /// <summary>
  /// Keeps a raw value and its maximum. Example: value 30 with max 120 gives Normalized 0.25 and
  /// PercentAsFloat 25. A max of 0 yields infinity or NaN.
  /// </summary>
  public class ProgressValue
  {
    private float m_Value;
    private float m_MaxValue;

    public ProgressValue(float value, float MaxValue)
    {
      m_Value = value;
      m_MaxValue = MaxValue;
    }

    /// <summary>
    /// Set a new value. The method does not check the argument.
    /// </summary>
    /// <param name="newValue"></param>
    public void Set(float newValue)
    {
      m_Value = newValue;
     
    }

    /// <summary>
    /// Return the actual value as float
    /// </summary>
    public float AsFloat
    {
      get
      {
        return m_Value;
      }
    }

    /// <summary>
    /// Return the actual value as int.
    /// </summary>
    public int AsInt
    {
      get
      {
        // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        return (int)m_Value;
      }
    }

    public float Normalized
    {
      get
      {
        //convert the percentage between min and max to value between 0 and 1 
        return m_Value / m_MaxValue;
      }
    }

    /// <summary>
    /// Return the value as percentage from Min to Max. Use only to show value to the user.
    /// Dont recomend use in the dmage or score calculation
    /// </summary>
    public float PercentAsFloat
    {
      get
      {
        return Normalized * 100;
      }
    }

    /// <summary>
    /// Return the value as percentage from Min to Max as int. Use only to show value to the user.
    /// Dont recomend use in the dmage or score calculation
    /// </summary>
    public float PercentAsInt
    {
      get
      {
        // Truncated like AsInt, but the result is returned as a float.
        return (int)PercentAsFloat;
      }
    }
  }
}
