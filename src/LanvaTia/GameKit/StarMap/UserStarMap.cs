/*
 * Holds a player's star-map progress as a level and a list of per-constellation records.
 * Constellation looks a record up by id and creates and stores one on first access, so callers
 * never get null back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
namespace LanvaTia.GameKit.StarMap
{
    public class UserStarMap : IProfileData
    {
        public int level = 1;
        public List<UserConstellation> constellations = new List<UserConstellation>();
        public UserConstellation Constellation(string id) {
			UserConstellation constellation = constellations.Find(new Predicate<UserConstellation> ((UserConstellation c) => {
				return string.Compare (c.id, id) == 0;
			}));
			if (constellation == null) {
				constellation = new UserConstellation ();
				constellation.id = id;
				constellations.Add (constellation);
			}
			return constellation;
		}
		/// <summary>
		/// Returns the ids of finished constellations in list order, or an empty list when none are
		/// finished.
		/// </summary>
		public List<string> getCompletedConstellations() {
			return constellations.Where(x => x.isFinished == true).Select(x => x.id).ToList();
		}
    }
    [Serializable]
    public class UserConstellation
    {
        public string id;
        public int star;
        public bool isFinished;
    }
}
