using ProgressBar.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace ProgressBar
{
  /// <summary>
  /// m_Value is the target in 0..1. Update moves TransitoryValue toward it at ProgressSpeed per
  /// second, and Value reads and writes it as 0..100.
  /// </summary>
  [RequireComponent(typeof(Image))]
  public class ProgressRadialBehaviour : MonoBehaviour, IIncrementable, IDecrementable
  {
    private Image m_Fill;
    private float m_Value;

    [SerializeField]
    private Text m_AttachedText;

    public float ProgressSpeed;

    public bool TriggerOnComplete;

    [SerializeField]
    private OnCompleteEvent OnCompleteMethods; //the method will be trigger when the value reach the max value

    /// <summary>
    /// The principal actual bar value, get the value as percentage (0 - 100)
    /// </summary>
    public float Value
        {
            get
            {
                // Rounds to a whole percent: 0.456 reads as 46.
                return Mathf.Round(m_Value * 100);
            }
            set
            //Set the value as percentage (0 - 100)
            {
                SetFillerSizeAsPercentage(value);
            }
        }


    /// <summary>
    /// The amount
    /// </summary>
    public float TransitoryValue { get; private set; }

    /// <summary>
    /// Return true if the execution is finish (the value reach the scale)
    /// </summary>
    public bool isDone
    {
      get
      {
        // Exact equality holds because every setter clamps to exactly 1.
        return m_Value == 1;
      }
    }

    /// <summary>
    /// Return true when no transition is happening
    /// </summary>
    public bool isPaused
    {
      get
      {
        return TransitoryValue == m_Value;
      }
    }

    void Start()
    {
      m_Fill = GetComponent<Image>();
      // Any value set before Start is overwritten with 0 here.
      m_Value = 0;

      //set filler to default value
      SetFillerSize(0);
    }

    void Update()
    {
      if (TransitoryValue != m_Value)
      {
        float diff = m_Value - TransitoryValue;
        if (diff > 0)
        {
          // Clamped to the target so a large deltaTime cannot overshoot it.
          TransitoryValue += (ProgressSpeed * Time.deltaTime);
          if (TransitoryValue >= m_Value)
            TransitoryValue = m_Value;

        }
        else if (diff < 0)
        {
          TransitoryValue -= (ProgressSpeed * Time.deltaTime);
          if (TransitoryValue <= m_Value)
            TransitoryValue = m_Value;

        }

        if (TransitoryValue >= 1)
        {
          TransitoryValue = 1;
        }
        else if (TransitoryValue < 0)
        {
          TransitoryValue = 0;
        }

        SetFillerSize(TransitoryValue);

        // Runs only while moving, so OnComplete fires on the frame the fill reaches 1, not on
        // every frame while it stays full.
        if (TriggerOnComplete)
        {
          if (isPaused)
          {
            if (isDone)
            {
              OnComplete();
            }
          }
        }
      }
    }

    /// <summary>
    /// Set the image fill amount. Parameter from 0 to 1
    /// </summary>
    /// <param name="fill"></param>
    public void SetFillerSize(float fill)
    {
      if (m_AttachedText)
        m_AttachedText.text = Mathf.RoundToInt(fill * 100) + " %";

      m_Fill.fillAmount = fill;
    }

    /// <summary>
    /// Set the image fill amount as percentage. Parameter from 0 to 100.
    /// </summary>
    /// <param name="Percent"></param>
    public void SetFillerSizeAsPercentage(float Percent)
    {
      // The argument is a percentage: 150 is clamped to 1, and -20 to 0.
      m_Value = Percent / 100;


      if (m_Value < 0)
      {
        m_Value = 0;
      }
      else if (m_Value > 1)
      {
        m_Value = 1;
      }

    }

    public void OnComplete()
    {
      OnCompleteMethods.Invoke();
    }

    /// <summary>
    /// Increment the actual value by parameter
    /// </summary>
    /// <param name="inc"></param>
    public void IncrementValue(float inc)
    {
      // inc is in percent: 25 adds 0.25.
      m_Value += inc / 100;

      if (m_Value > 1)
      {
        m_Value = 1;
      }

    }

    /// <summary>
    /// Decrement the actual valu eby parameter
    /// </summary>
    /// <param name="dec"></param>
    public   void DecrementValue(float dec)
    {
      m_Value -= dec / 100;

      if (m_Value < 0)
      {
        m_Value = 0;
      }

    }

  }
}
