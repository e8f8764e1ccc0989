using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Buildings.Registrations
{
	public static class RegistrationBuildingTypeExtensions
	{
		/// <summary>
		/// Builds Buildings-table localization keys from the registration type's enum name: a base
		/// name key, plus change and empty variants that append a suffix to it.
		/// </summary>
		public static LocaKey ToNameLocaKey(this RegistrationType type)
		{
			return new LocaKey(TableReferenceId.Buildings, $"registrationTypes.{type}");
		}

		public static LocaKey ToChangeLocaKey(this RegistrationType type)
		{
			return new LocaKey(TableReferenceId.Buildings, $"registrationTypes.{type}.change");
		}

		public static LocaKey ToEmptyLocaKey(this RegistrationType type)
		{
			return new LocaKey(TableReferenceId.Buildings, $"registrationTypes.{type}.empty");
		}
	}
}
