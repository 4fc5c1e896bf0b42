using telmeRex.MSSQL.Dtos.Restaurants;
using telmeRex.MSSQL.Models;

namespace telmeRex.MSSQL.Interfaces;

public interface ICateringPointCoreRepository
{
    /// <summary>
    /// totalCount is an out value giving the full match count for paging. The filter flags are
    /// nullable bools, except qrPayment and cardPayment, which always carry a value.
    /// </summary>
    IEnumerable<GetRestaurantsListResult> GetRestaurantsList(
        string username,
        int page,
        int limit,
        string name,
        int? sortType,
        double? latitude,
        double? longitude,
        bool? loyalty,
        bool? menuDiscount,
        bool? specialOffers,
        bool? lunchNow,
        bool? gifts,
        IEnumerable<int> cuisineTypes,
        bool? isReadyToConnect,
        bool qrPayment,
        bool cardPayment,
        out long totalCount
    );

    /// <summary>
    /// Сохранение оценки по кейтеринг-поинту и пересчет его рейтинга
    /// </summary>
    /// <param name="username">Имя пользователя</param>
    /// <param name="cateringPointId">Кейтеринг-поинт</param>
    /// <param name="rating">Оценка</param>
    void SaveRating(string username, int cateringPointId, short rating);

    IEnumerable<DicCateringPointType> GetTypes();

    IEnumerable<DicSpecialOfferType> GetSpecialOffersTypes();

    IEnumerable<DicCuisine> GetCuisines();

    CateringPoint GetCateringPointById(int id);

    /// <summary>
    /// Получает основные свойства ресторана 
    /// </summary>
    /// <param name="id">Идентификатор ресторана</param>
    /// <returns>Объект типа CateringPoint с свойствами</returns>
    CateringPoint GetRestaurantListResult(int id);

    /// <summary>
    /// Получает основные свойства ресторана 
    /// </summary>
    /// <param name="fromUtc">Дата создания ресторана</param>
    /// <param name="cityId">Идентификатор города ресторана</param>
    /// <param name="clientAllowedProducts">Идентификаторы типов продукции доступных клиенту и ограничение на количество возвращаемых результатов</param>
    /// <param name="minimum">Минимальное количество ресторанов, до которого необходимо дополнить результат ресторанами вне указанного периода</param>
    /// <returns>Объект типа CateringPoint с свойствами</returns>
    IEnumerable<CateringPoint_Product> GetNewRestaurants(DateTime fromUtc, int cityId, List<short> clientAllowedProducts, int minimum);
    
    /// <summary>
    /// staffLocalTime is a local time, not UTC, so pass the time already shifted into the staff
    /// member's zone.
    /// </summary>
    Task<RestaurantListDto[]> GetRestaurantsListV3Async(string username, double? latitude, double? longitude, 
        bool needCountTransactions, DateTime staffLocalTime, string domain);

    /// <summary>
    /// isMultiCompensation and multiCompensation travel together, so keep them consistent when
    /// calling. staffLocalTime is local here too.
    /// </summary>
    Task<RestaurantDetails> GetRestaurantDetailsAsync(int id, string domain, DateTime staffLocalTime, bool chargeOnWeekends,
        bool isMultiCompensation, PeriodModel[] multiCompensation);

    /// <summary>
    /// Получение Commit Settings для заведения
    /// </summary>
    (int finishDays, TimeSpan? finishTime) GetCommitSettings(int? clientId,
        int cateringPointId);
    Task<RestaurantCityDto[]> SelectRestaurantCitiesAsync();
    
    Task<SpecialOfferFilters> GetSpecialOfferFiltersAsync(string username);
    
    Task<IEnumerable<CuisineModel>> GetAvailableCuisinesAsync(string username, string domain);
    
    /// <summary>
    /// Maps a Guid identifier to the matching int id.
    /// </summary>
    Task<int> GetOldIdAsync(Guid newGuidId);
    }
