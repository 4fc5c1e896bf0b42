/*
 * Reads and saves staff records: lookups by user, new user guid, user name, card or id, and
 * compensation rules for a date. It also covers limits, compensation, vacations and future
 * settings, profile and phone saves, and history or paged reads for batch jobs. The Rule alias
 * ties GetCompensationRulesAsync to the NewCompensation model's Rule type.
 */
using telmeRex.MSSQL.Dtos.Staff;
using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Models.NewCompensation;
using Rule = telmeRex.MSSQL.Models.NewCompensation.Rule;

namespace telmeRex.MSSQL.Interfaces;

public interface IStaffRepository
{
	/// <summary>
	/// The onlyNotDeletedStaff flag defaults to true in each lookup that has it.
	/// </summary>
	Staff GetStaffByUserId(int userId, bool onlyNotDeletedStaff = true);
	Task<Staff> GetStaffByNewUserIdAsync(Guid newUserId, bool onlyNotDeletedStaff = true);
	Staff GetStaffByCardId(long cardId);

	Staff GetStaffByUserName(string userName, bool onlyNotDeletedStaff = true);

	Staff GetStaff(int staffId);

    Task<List<Rule>> GetCompensationRulesAsync(int staffId, DateTime dateUtc, bool includeAllowedRestaurants = false);

	/// <summary>
	/// Time basis differs by method, going by parameter names. GetCurrentLimit takes a UTC time,
	/// while GetCompensation, GetLimitForDate and GetCompensationForDate take local time.
	/// </summary>
	decimal GetCurrentLimit(Staff staff, DateTime dateTimeUtc);

	Staff_Vacation GetCurrentVacation(int staffId, DateTime date);
	
	decimal GetCompensation(Staff staff, DateTime dateTimeLocal);

	/// <summary>
	/// Returns one decimal and passes four more out; the fizik and organisation limits may be null.
	/// </summary>
	decimal GetCurrentLimitSums(Staff staff, out decimal currentCompensation, out decimal currentMaxBalance,
		out decimal? currentFizikLimit, out decimal? currentOrganisationLimit);

	/// <summary>
	/// The updating user's id and the update date are passed in, not taken from context.
	/// </summary>
	void SaveBase(Staff staff, string homeAddress, string phone, string email, int updatedUserId,
		DateTime updatedDate, string cityName);

	Staff GetStaffInclude(int staffId);

	void SavePhone(int staffId, string phoneNumber, int userUpdatedBy);

	IEnumerable<Staff_Vacation> GetIntersectedVacationRecords(int staffId, DateTime from, DateTime to);

	decimal GetLimitForDate(Staff staff, DateTime dateTimeLocal);

	decimal GetCompensationForDate(Staff staff, DateTime dateTimeLocal);

	/// <summary>
	/// Возвращает доступные для просмотра или редактирования будущие настройки стаффа
	/// </summary>
	/// <param name="staffId">Идентификатор стаффа</param>
	/// <param name="fromDateUtc">Нижняя граница для диапазона дат записей</param>
	/// <param name="toDateUtc">Верхняя граница для диапазона дат записей</param>
	IList<Staff_FutureSetting> GetStaff_FutureSettingList(int staffId, DateTime fromDateUtc, DateTime toDateUtc);
	
    Task<Staff[]> SelectStaffByTimeZoneAsync(int timeZone);

    Task<StaffHistory[]> SelectStaffHistoryBeforeIncludingAsync(DateTime fromUtc, int[] staffIds);
    Task<StaffHistory[]> SelectStaffHistoryAsync(int[] staffIds);
    Task<StaffHistory[]> SelectStaffHistoryAsync(DateTime fromUtc, int serviceUserId);
    /// <summary>
    /// Paged read after fromUtc; ReadTotalCountAsync with the same fromUtc gives the total for page
    /// counting.
    /// </summary>
    Task<Staff[]> SelectStaffCreatedAfterAsync(DateTime fromUtc, int page, int batchSize);
    Task<int> ReadTotalCountAsync(DateTime fromUtc);

    /// <summary>
    /// Async lookup that returns the staff together with its client as one result.
    /// </summary>
    Task<StaffWithClient> GetStaffWithClientByUserNameAsync(string userName, bool onlyNotDeletedStaff = true);
}
