/*
 * Queues deletions of part entries from the save file and performs them on request. Eighteen
 * write-only flags, one for each of two bikes, three part kinds (CEN, CEX, TSP) and three states
 * (Available, Stored, Equiped), are set by other code through the matching properties. Nothing is
 * deleted until EraseInSaveFile runs. It walks the flags in a fixed order, bike 1 then bike 2, and
 * for each flag that is true it clears the flag and deletes one tagged entry from defaultFile.txt.
 * Flags that are false leave their entries untouched, so a caller sets every flag it needs before
 * a single erase call.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld.Example;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
	public class SavePartManager : MonoBehaviour {
		/// <summary>
		/// Pending-erase flags, all false on a new component. True means the matching tag is
		/// deleted on the next EraseInSaveFile call, after which the flag is false again.
		/// </summary>
		bool _bike1CENAvailableHasToBeErased;
		bool _bike1CEXAvailableHasToBeErased;
		bool _bike1TSPAvailableHasToBeErased;

		bool _bike1CENStoredHasToBeErased;
		bool _bike1CEXStoredHasToBeErased;
		bool _bike1TSPStoredHasToBeErased;

		bool _bike1CENEquipedHasToBeErased;
		bool _bike1CEXEquipedHasToBeErased;
		bool _bike1TSPEquipedHasToBeErased;

		bool _bike2CENAvailableHasToBeErased;
		bool _bike2CEXAvailableHasToBeErased;
		bool _bike2TSPAvailableHasToBeErased;

		bool _bike2CENStoredHasToBeErased;
		bool _bike2CEXStoredHasToBeErased;
		bool _bike2TSPStoredHasToBeErased;

		bool _bike2CENEquipedHasToBeErased;
		bool _bike2CEXEquipedHasToBeErased;
		bool _bike2TSPEquipedHasToBeErased;

		/// <summary>
		/// Setters only, so callers can request or cancel an erase but cannot read back whether one
		/// is pending. Setting a flag twice before erasing still deletes the tag once.
		/// </summary>
		public bool Bike1CENAvailableHasToBeErased { set => _bike1CENAvailableHasToBeErased = value; }
		public bool Bike1CEXAvailableHasToBeErased { set => _bike1CEXAvailableHasToBeErased = value; }
		public bool Bike1TSPAvailableHasToBeErased { set => _bike1TSPAvailableHasToBeErased = value; }

		public bool Bike1CENStoredHasToBeErased { set => _bike1CENStoredHasToBeErased = value; }
		public bool Bike1CEXStoredHasToBeErased { set => _bike1CEXStoredHasToBeErased = value; }
		public bool Bike1TSPStoredHasToBeErased { set => _bike1TSPStoredHasToBeErased = value; }

		public bool Bike1CENEquipedHasToBeErased { set => _bike1CENEquipedHasToBeErased = value; }
		public bool Bike1CEXEquipedHasToBeErased { set => _bike1CEXEquipedHasToBeErased = value; }
		public bool Bike1TSPEquipedHasToBeErased { set => _bike1TSPEquipedHasToBeErased = value; }

		public bool Bike2CENAvailableHasToBeErased { set => _bike2CENAvailableHasToBeErased = value; }
		public bool Bike2CEXAvailableHasToBeErased { set => _bike2CEXAvailableHasToBeErased = value; }
		public bool Bike2TSPAvailableHasToBeErased { set => _bike2TSPAvailableHasToBeErased = value; }

		public bool Bike2CENStoredHasToBeErased { set => _bike2CENStoredHasToBeErased = value; }
		public bool Bike2CEXStoredHasToBeErased { set => _bike2CEXStoredHasToBeErased = value; }
		public bool Bike2TSPStoredHasToBeErased { set => _bike2TSPStoredHasToBeErased = value; }

		public bool Bike2CENEquipedHasToBeErased { set => _bike2CENEquipedHasToBeErased = value; }
		public bool Bike2CEXEquipedHasToBeErased { set => _bike2CEXEquipedHasToBeErased = value; }
		public bool Bike2TSPEquipedHasToBeErased { set => _bike2TSPEquipedHasToBeErased = value; }

		/// <summary>
		/// Runs each pending erase in turn, and every branch has the same shape. A new part kind or
		/// state therefore needs its own field, setter and branch with its own tag name.
		/// </summary>
		public void EraseInSaveFile()
		{
			if (_bike1CENAvailableHasToBeErased)
			{
				// The flag is cleared before the file check, so if defaultFile.txt does not exist
				// the request is dropped rather than kept for a later call.
				_bike1CENAvailableHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					// The ?tag= suffix addresses only the entry saved under that tag; other data
					// in defaultFile.txt stays.
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1AvailableCENPartScript");

				}
			}
			if (_bike1CEXAvailableHasToBeErased)
			{
				_bike1CEXAvailableHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1AvailableCEXPartScript");

				}
			}
			if (_bike1TSPAvailableHasToBeErased)
			{
				_bike1TSPAvailableHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1AvailableTSPPartScript");

				}
			}

			// Stored entries for bike 1 follow the same clear-then-delete pattern, using the
			// Stored tag names.
			if (_bike1CENStoredHasToBeErased)
			{
				_bike1CENStoredHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1StoredCENPartScript");

				}
			}
			if (_bike1CEXStoredHasToBeErased)
			{
				_bike1CEXStoredHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1StoredCEXPartScript");

				}
			}
			if (_bike1TSPStoredHasToBeErased)
			{
				_bike1TSPStoredHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1StoredTSPPartScript");

				}
			}

			if (_bike1CENEquipedHasToBeErased)
			{
				_bike1CENEquipedHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1EquipedCENPartScript");

				}
			}
			if (_bike1CEXEquipedHasToBeErased)
			{
				_bike1CEXEquipedHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1EquipedCEXPartScript");

				}
			}
			if (_bike1TSPEquipedHasToBeErased)
			{
				_bike1TSPEquipedHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike1EquipedTSPPartScript");

				}
			}

			// Bike 2 branches mirror bike 1, with tags that differ only in the bike number, so a
			// request for one bike never touches the other bike's entries.
			if (_bike2CENAvailableHasToBeErased)
			{
				_bike2CENAvailableHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2AvailableCENPartScript");

				}
			}

			if (_bike2CEXAvailableHasToBeErased)
			{
				_bike2CEXAvailableHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2AvailableCEXPartScript");

				}
			}
			if (_bike2TSPAvailableHasToBeErased)
			{
				_bike2TSPAvailableHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2AvailableTSPPartScript");

				}
			}

			if (_bike2CENStoredHasToBeErased)
			{
				_bike2CENStoredHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2StoredCENPartScript");

				}
			}
			if (_bike2CEXStoredHasToBeErased)
			{
				_bike2CEXStoredHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2StoredCEXPartScript");

				}
			}
			if (_bike2TSPStoredHasToBeErased)
			{
				_bike2TSPStoredHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2StoredTSPPartScript");

				}
			}

			if (_bike2CENEquipedHasToBeErased)
			{
				_bike2CENEquipedHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2EquipedCENPartScript");

				}
			}
			if (_bike2CEXEquipedHasToBeErased)
			{
				_bike2CEXEquipedHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2EquipedCEXPartScript");

				}
			}
			if (_bike2TSPEquipedHasToBeErased)
			{
				_bike2TSPEquipedHasToBeErased = false;
				if (ES2.Exists("defaultFile.txt"))
				{
					// This is the last branch. Once the method returns, every flag that was true
					// at the call is false, whether or not the file existed.
					ES2.Delete("defaultFile.txt?tag=PlayerTeamBike2EquipedTSPPartScript");

				}
			}
		}
	}
}
