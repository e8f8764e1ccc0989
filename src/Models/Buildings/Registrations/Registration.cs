using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Buildings.Registrations
{
	/// <summary>
	/// Keeps a capacity-limited list of identifiable registrants and raises OnChanged after each
	/// change to the list, the capacity or the manual-unregister flag. Every read and write of the
	/// backing list happens under a lock on it, and readers get copies they can iterate while the
	/// list changes. The constructors choose between automatic registration and a manual mode whose
	/// unregister permission follows an observable.
	/// </summary>
	public class Registration<T> : IRegistration<T> where T : IIdentifiable
	{
		private readonly IList<T> _all = new List<T>();
		private int _capacity;

		public event RegistrationChangedHandler OnChanged;
		public RegistrationType Type { get; }
		public bool IsAutoRegister { get; }
		public bool CanManuallyUnregister { get; }

		public bool UnregisterManuallyPossible { get; private set; }

		public IList<T> Registrants
		{
			get
			{
				lock (_all)
				{
					return _all.ToList();
				}
			}
		}

		public IList<int> Ids
		{
			get
			{
				lock (_all)
				{
					return _all.Select(registrant => registrant.Id).ToList();
				}
			}
		}

		public Registration(RegistrationType type, bool autoRegister)
		{
			Type = type;
			IsAutoRegister = autoRegister;
			CanManuallyUnregister = false;
			UnregisterManuallyPossible = false;
		}

		public Registration(RegistrationType type, IObservable<bool> unregisterManuallyPossibleObservable)
		{
			Type = type;
			IsAutoRegister = false;
			CanManuallyUnregister = true;
			unregisterManuallyPossibleObservable.Subscribe(possible =>
			{
				// The flag follows the observable, and each emission also notifies listeners.
				UnregisterManuallyPossible = possible;
				OnChanged?.Invoke();
			}).AddToScene();
		}

		public bool IsRegistered(T registrant)
		{
			lock (_all)
			{
				return _all.Contains(registrant);
			}
		}

		public void Register(T registrant)
		{
			// A full registration throws here, whereas Replace silently skips the addition.
			if (HasCapacityLeft == false)
			{
				throw new InvalidOperationException("No capacity left");
			}
			lock (_all)
			{
				_all.Add(registrant);
			}
			OnChanged?.Invoke();
		}

		public void Replace(T registrantToReplace, T registrant)
		{
			lock (_all)
			{
				// Replacement keeps the old position. If the old registrant is absent, the new one
				// is appended only when room remains, and OnChanged fires either way.
				var index = _all.IndexOf(registrantToReplace);
				if (index >= 0)
				{
					_all[index] = registrant;
				}
				else if (HasCapacityLeft)
				{
					_all.Add(registrant);
				}
			}

			OnChanged?.Invoke();
		}

		public void Unregister(T registrant)
		{
			lock (_all)
			{
				_all.Remove(registrant);
			}
			OnChanged?.Invoke();
		}

		public int Count
		{
			get
			{
				lock (_all)
				{
					return _all.Count;
				}
			}
		}

		/// <summary>
		/// This goes negative when capacity drops below Count. For example, capacity 1 with 3
		/// registrants gives -2, and HasCapacityLeft is false.
		/// </summary>
		public int CapacityLeft => Capacity - Count;

		public int Capacity
		{
			get => _capacity;
			set
			{
				// Lowering the capacity does not remove existing registrants.
				_capacity = value;
				OnChanged?.Invoke();
			}
		}

		public bool HasCapacityLeft => CapacityLeft > 0;
	}
}
