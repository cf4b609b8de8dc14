/*
 * Defines timers stored as Windows file-time ticks (100-nanosecond units) and a manager that keeps
 * them by id. Factory methods stamp StartValue with the given now and compute EndValue from it.
 * Expired, GetExpiredTime and GetForwardTime compare those ticks against a caller-supplied clock
 * or the cloud clock. CloudTimeManager holds two maps: _activeTimer is the serialized copy and
 * _runtimeTimer is the working copy. Initialize fills the working copy from the saved one once;
 * AddTimer, RemoveTimer and ClearTimer then change it, and lookups and listings read only the
 * working copy.
 */
using System;
using System.Collections.Generic;
using TinyJSON;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Chronos.Data;

namespace LanvaTia.GameKit.Chronos.Data
{
    public class JalnodorCloudTimeData
    {
        public string timestamp;
    }

    [Serializable]
    public class CloudTimeUnit
    {
        /// <summary>
        /// Include and SerializeField let both TinyJSON and Unity serialize these public fields;
        /// StartValue and EndValue hold ticks as produced by DateTimeOffset.ToFileTime.
        /// </summary>
        [Include] [SerializeField] public string Id;
        [Include] [SerializeField] public long StartValue;
        [Include] [SerializeField] public long EndValue;

        /// <summary>
        /// Generates a unique id; StartValue and EndValue stay 0 until set, although the log prints
        /// -1 for them.
        /// </summary>
        public CloudTimeUnit()
        {
            Id = $"Chrono_unit_{Guid.NewGuid().ToString()}";
            Debug.LogFormat("[Chrono unit created] - id({0}) - start({1}) - end({2})", Id, -1, -1);
        }

        public CloudTimeUnit(string id, long start, long end)
        {
            Id = id;
            StartValue = start;
            EndValue = end;
            Debug.LogFormat("[Chrono unit created] - id({0}) - start({1}) - end({2})", id, StartValue, EndValue);
            // FromFileTime yields local time, so ToUniversalTime is applied before the UTC
            // components of start and end are logged.
            var siuu = DateTimeOffset.FromFileTime(StartValue).ToUniversalTime();
            Debug.LogFormat("[Chrono unit start : {0}:{1}:{2}-{3}:{4}:{5}", siuu.Day, siuu.Month, siuu.Year, siuu.Hour,
                siuu.Minute, siuu.Second);
            var siuuu = DateTimeOffset.FromFileTime(EndValue).ToUniversalTime();
            Debug.LogFormat("[Chrono unit end : {0}:{1}:{2}-{3}:{4}:{5}", siuuu.Day, siuuu.Month, siuuu.Year,
                siuuu.Hour, siuuu.Minute, siuuu.Second);
        }

        public static CloudTimeUnit CreateTimer(string timerId, DateTimeOffset now)
        {
            // Start and end are both now, so Expired turns true on the first check with a later
            // clock value.
            return new CloudTimeUnit(timerId, now.ToFileTime(), now.ToFileTime());
        }

        public static CloudTimeUnit CreateNewDayTimer(string timerId, DateTimeOffset now, int day = 1)
        {
            // Adds whole days, then truncates to midnight in now's offset: called at 15:30 with
            // day=1, the timer ends at 00:00 of the next calendar day; day=0 gives an end earlier
            // than the start.
            var dt = now.AddDays(day);
            var newDayDt = new DateTimeOffset(dt.Year, dt.Month, dt.Day, 0, 0, 0, dt.Offset);
            return new CloudTimeUnit(timerId, now.ToFileTime(), newDayDt.ToFileTime());
        }

        public static CloudTimeUnit CreateCooldownTimer(string timerId, TimeSpan duration, DateTimeOffset now)
        {
            var start = now.ToFileTime();
            var end = now.Add(duration).ToFileTime();
            return new CloudTimeUnit(timerId, start, end);
        }

        public static CloudTimeUnit CreateCooldownTimer(string timerId, int seconds, DateTimeOffset now)
        {
            // TimeSpan normalizes overflow, so seconds=90 becomes 1 minute 30 seconds; the minute
            // and hour overloads below do the same.
            var duration = new TimeSpan(0, 0, seconds);
            return CreateCooldownTimer(timerId, duration, now);
        }

        public static CloudTimeUnit CreateCooldownTimer(string timerId, int minutes, int seconds, DateTimeOffset now)
        {
            var duration = new TimeSpan(0, minutes, seconds);
            return CreateCooldownTimer(timerId, duration, now);
        }

        public static CloudTimeUnit CreateCooldownTimer(string timerId, int hours, int minutes, int seconds,
            DateTimeOffset now)
        {
            var duration = new TimeSpan(hours, minutes, seconds);
            return CreateCooldownTimer(timerId, duration, now);
        }

        public bool Expired(DateTimeOffset dateNow)
        {
            // Subtracting StartValue from both sides makes this equivalent to now > EndValue: with
            // start 1000 and end 1600, now 1600 gives 600 > 600, which is false, and now 1601
            // gives true.
            var dateNowTicks = dateNow.ToFileTime();
            var nowValue = dateNowTicks - StartValue;
            return nowValue > EndValue - StartValue;
        }

        public TimeSpan GetExpiredTime(DateTimeOffset now)
        {
            // Remaining time until the end; it turns negative once the end has passed.
            return DateTimeOffset.FromFileTime(EndValue).ToUniversalTime() - now;
        }

        public TimeSpan GetForwardTime(DateTimeOffset now)
        {
            // Elapsed time since the start, measured against the UTC form of StartValue.
            return now - DateTimeOffset.FromFileTime(StartValue).ToUniversalTime();
        }

        public void FastForwardTime(DateTimeOffset now)
        {
            // Moves the end to now, so Expired reports true for any strictly later clock value but
            // false for this same instant.
            EndValue = now.ToFileTime();
        }

        public override string ToString()
        {
            return $"[CloudTimeUnit: Id={Id}, StartValue={StartValue}, EndValue={EndValue}]";
        }
    }
}

namespace LanvaTia.GameKit.Chronos
{
    public class CloudTimeManager : IProfileData
    {
        public CloudTimeManager()
        {
            
        }
        
        private bool _hasInitialize;
        private bool _isInitialize;

        /// <summary>
        /// Serialized map kept in the profile; only AddTimer with needSave and RemoveTimer write to
        /// it.
        /// </summary>
        [Include] private Dictionary<string, CloudTimeUnit> _activeTimer = new Dictionary<string, CloudTimeUnit>();

        /// <summary>
        /// Working map excluded from serialization; every lookup, listing and expiry check in
        /// AddTimer reads this one.
        /// </summary>
        [Exclude] private Dictionary<string, CloudTimeUnit> _runtimeTimer = new Dictionary<string, CloudTimeUnit>();
        private bool _useLocalTime;

        public DateTimeOffset CloudTimeNow
        {
            get { return TimeSystem.CloudTimeNow; }
        }

        public void Initialize()
        {
            if (_hasInitialize) return;
            if (_isInitialize) return;
            _isInitialize = true;
            // Copies the dictionary but not the units, so both maps point at the same
            // CloudTimeUnit objects and FastForwardTime on one shows in the other; units added
            // later reach the saved map only through needSave.
            if (_activeTimer.Count > 0)
                _runtimeTimer = new Dictionary<string, CloudTimeUnit>(_activeTimer);
        }

        public void AddTimer(CloudTimeUnit unit, bool needSave = false)
        {
            // An id already in use is replaced only if its current unit has expired; otherwise the
            // new unit is dropped and an error is logged.
            if (_runtimeTimer.ContainsKey(unit.Id))
            {
                if (_runtimeTimer[unit.Id].Expired(CloudTimeNow))
                {
                    _runtimeTimer[unit.Id] = unit;
                }
                else
                {
                    Debug.LogErrorFormat("The timer with id {0} had been started", unit.Id);
                }
            }
            else
            {
                _runtimeTimer[unit.Id] = unit;
            }

            // The saved map applies the same expiry rule on its own, independently of whether the
            // working map accepted the unit.
            if (needSave)
            {
                if (_activeTimer.ContainsKey(unit.Id))
                {
                    if (_activeTimer[unit.Id].Expired(CloudTimeNow))
                    {
                        _activeTimer[unit.Id] = unit;
                    }
                }
                else
                {
                    _activeTimer[unit.Id] = unit;
                }
            }
        }

        public CloudTimeUnit GetTimer(string id)
        {
            // Returns null for unknown ids; before Initialize, saved timers are not found here.
            if (_runtimeTimer.ContainsKey(id))
            {
                return _runtimeTimer[id];
            }

            return null;
        }
        
        public CloudTimeUnit[] ActiveTimer()
        {
            // Returns a snapshot array in the dictionary's enumeration order; changing the array
            // does not change the map.
            CloudTimeUnit[] arr = new CloudTimeUnit[_runtimeTimer.Values.Count];
            _runtimeTimer.Values.CopyTo(arr, 0);
            return arr;
        }

        public void RemoveTimer(string timerId)
        {
            _runtimeTimer.Remove(timerId);
            _activeTimer.Remove(timerId);
        }

        public void RemoveTimer(CloudTimeUnit unit)
        {
            _runtimeTimer.Remove(unit.Id);
            _activeTimer.Remove(unit.Id);
        }

        public void ClearTimer()
        {
            // Empties only the working map; saved timers stay in _activeTimer.
            _runtimeTimer.Clear();
        }
    }
}
