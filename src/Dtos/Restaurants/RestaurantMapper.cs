/*
 * Builds restaurant DTOs from catering point entities as projections over IQueryable, so detail,
 * list and cuisine shapes are defined inside Select expressions. Both restaurant projections read
 * the current UTC instant once per call and reuse it for every row. Open status uses the
 * restaurant's city-local time, while work-time text and the today marker use the caller's
 * staffLocalTime. Private helpers turn a point's non-deleted schedule rows, phone string and
 * ratings into open flags, display text, weekly schedules, phone arrays and averages.
 */
using telmeRex.MSSQL.Models;
using telmeRex.Utils;
using telmeRex.Utils.GeoLocation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace telmeRex.MSSQL.Dtos.Restaurants;

public static class RestaurantMapper
{
	/// <summary>
	/// Caller-supplied compensation and weekend settings are copied unchanged onto every row;
	/// everything else comes from the point and its related rows.
	/// </summary>
	public static IQueryable<RestaurantDetails> ToRestaurantDetails(
		this IQueryable<CateringPoint> restaurants,
		string domain,
		DateTime staffLocalTime,
		bool chargeOnWeekends,
		bool isMultiCompensation,
		PeriodModel[] multiCompensation)
	{
		DateTime utcNow = DateTime.UtcNow;

		// The rating counts only each staff member's latest rating at or before utcNow: a rating
		// is dropped when the same staff member has a later one that is not in the future. For
		// example, staff A rated 3 then 5 and staff B rated 4, so the average of 5 and 4 gives
		// 4.5. Special offers are limited to types numerically between Loyalty and Gifts
		// inclusive.
		return restaurants.Select(x =>
			new RestaurantDetails()
			{
				Id = x.Id,
				Name = x.Name,
				Address = x.Address,
				Description = x.Description,
				Phones = GetPhone(x.Phones),
				WebSite = x.WebSite,
				Latitude = x.Lat,
				Longitude = x.Lng,
				Rating = GetRatingAverage(x.CateringPoint_Rating
					.Where(r => r.DateTimeUtc <= utcNow)
					.Where(r => !r.CateringPoint.CateringPoint_Rating.Any(l => l.StaffId == r.StaffId && l.DateTimeUtc <= utcNow && l.DateTimeUtc > r.DateTimeUtc)).ToList()),
				Cuisines = x.CateringPoint_Cuisine
					.Select(c => c.Cuisine)
					.Select(c => new CuisineDto()
					{
						Id = c.Id,
						Name = c.Name
					}),
				TypeId = x.Type.Id,
				TypeName = x.Type.Name,
				Logo = LogoPathBuilder.LogoPath(x.LogoId, domain),
				Background = x.BackGroundId == null ?
					null :
					$@"{domain}/image/image/{x.BackGroundId}",
				Images = x.CateringPoint_ImageStore.Select(i =>
					$@"{domain}/image/image/{i.ImageId}"),
				CardPayment = x.IsCardTelmeRexActive,
				QrPayment = x.IsQrPaymentActive,
				LegalInfo = new RestaurantLegalInfo()
				{
					Inn = x.Client.INN,
					LegalEntity = x.Client.LegalEntity,
					Ogrn = x.Client.OGRN
				},
				Schedules = GetSchedules(x.CateringPoint_Schedule.Where(s => !s.IsDeleted), staffLocalTime),
				IsOpen = GetIsOpen(x.City.ToLocal(utcNow), x.CateringPoint_Schedule.Where(s => !s.IsDeleted).ToList()),
				ChargeOnWeekends = chargeOnWeekends,
				IsMultiCompensationActive = isMultiCompensation,
				MultiCompensation = multiCompensation,
				LunchTimeFrom = x.LunchTimeFrom,
				LunchTimeTo = x.LunchTimeTo,
				MinLunchPrice = x.MinLunchPrice,
				MaxLunchPrice = x.MaxLunchPrice,
				SpecialOffers = x.CateringPoint_SpecialOffers
					.Where(o => !o.IsDeleted && o.Type >= (int)SpecialOfferType.Loyalty && o.Type <= (int)SpecialOfferType.Gifts)
					.Select(o => new RestaurantSpecialOffer()
					{
						OfferType = (SpecialOfferType)o.Type,
						Description = o.Description
					})
			});
	}

	/// <summary>
	/// The rating here comes from the context's per-point GetRatingAverage query, taking its first
	/// value or the default when it returns no row. Distance is passed the caller's nullable
	/// coordinates.
	/// </summary>
	public static IQueryable<RestaurantListDto> ToRestaurantListDto(
		this IQueryable<CateringPoint> restaurants,
		double? latitude,
		double? longitude,
		bool needCountTransactions,
		DateTime staffLocalTime,
		string domain)
	{
		DateTime utcNow = DateTime.UtcNow;
		// The transaction window covers one calendar month back from utcNow, with both ends
		// inclusive. The count is taken only when needCountTransactions is set; otherwise it is 0.
		DateTime fromUtc = utcNow.AddMonths(-1);

		return restaurants.Select(cp =>
			new RestaurantListDto()
			{
				Id = cp.Id,
				Name = cp.Name,
				Address = cp.Address,
				Latitude = cp.Lat,
				Longitude = cp.Lng,
				Distance = GeoCalculations.CalculateDistance(latitude, longitude, cp.Lat, cp.Lng),
				Rating = telmeRexContext
					.GetRatingAverage(cp.Id)
					.Select(r => r.RatingAverage)
					.FirstOrDefault(),
				Cuisines = cp.CateringPoint_Cuisine
					.Select(cpc => cpc.Cuisine)
					.Select(c => new CuisineDto()
					{
						Id = c.Id,
						Name = c.Name
					}),
				TypeId = cp.Type.Id,
				TypeName = cp.Type.Name,
				Logo = LogoPathBuilder.LogoPath(cp.LogoId, domain),
				CardPayment = cp.IsCardTelmeRexActive,
				QrPayment = cp.IsQrPaymentActive,
				IsOpen = GetIsOpen(cp.City.ToLocal(utcNow), cp.CateringPoint_Schedule.Where(s => !s.IsDeleted).ToList()),
				WorkTime = GetWorkString(staffLocalTime, cp.CateringPoint_Schedule.Where(s => !s.IsDeleted).ToList()),
				SearchWords = cp.SearchWords,
				Tags = cp.CateringPoint_Tag.Select(cpt => cpt.Tag).Select(t => t.Name),
				SpecialOfferTypes = cp.CateringPoint_SpecialOffers
					.Where(so => !so.IsDeleted)
					.Select(so => so.Type),
				CityName = cp.City.Name,
				PublishedDateUtc = cp.PublishedDateUtc,
				CountTransactionsInLastMonth = needCountTransactions ?
					cp.Transactions.Count(t => t.DateTimeUtc >= fromUtc && t.DateTimeUtc <= utcNow) :
					0,
				LunchTimeTo = cp.LunchTimeTo,
				LunchTimeFrom = cp.LunchTimeFrom,
				MinLunchPrice = cp.MinLunchPrice,
				MaxLunchPrice = cp.MaxLunchPrice,
			});
	}

	public static IQueryable<CuisineModel> ToCuisineModel(this IQueryable<DicCuisine> query, string domain)
	{
		// The icon URL uses the cuisine id as the svg file name.
		return query.Select(cpt =>
			new CuisineModel()
			{
				Id = cpt.Id,
				Name = cpt.Name,
				Icon = $"{domain}/images/cuisines/{cpt.Id}.svg"
			});
	}
	private static string GetWorkString(DateTime staffLocalTime, ICollection<CateringPoint_Schedule> schedules)
	{
		if (schedules is null || schedules.Count == 0)
		{
			return null;
		}

		// DayOfWeek numbers Sunday as 0 through Saturday as 6, and schedule rows are compared
		// against that numbering directly. Adding 6 modulo 7 gives the previous day, so Sunday 0
		// becomes Saturday 6.
		short dayOfWeek = (short)staffLocalTime.DayOfWeek;
		// To earlier than From marks a shift that crosses midnight. If the current time is still
		// before that shift's To, the restaurant is open on yesterday's shift. For example, a
		// Friday 18:00–02:00 shift at Saturday 01:00 returns "до 02:00".
		CateringPoint_Schedule yesterday = schedules.FirstOrDefault(x =>
			!x.IsDeleted &&
			x.DayOfWeek == ((dayOfWeek + 6) % 7) &&
			x.To != null &&
			x.From != null &&
			x.To < x.From &&
			staffLocalTime.TimeOfDay < x.To);

		if (yesterday != null)
		{
			return $"до {yesterday.To.Value:hh\\:mm}";
		}

		CateringPoint_Schedule today = schedules.FirstOrDefault(x => !x.IsDeleted && x.DayOfWeek == dayOfWeek);

		if (today != null)
		{
			if (today.DayAndNight)
			{
				return "круглосуточно";
			}

			// Before today's opening, the opening time is shown.
			if (today.From.HasValue && staffLocalTime.TimeOfDay < today.From.Value)
			{
				return $"с {today.From.Value:hh\\:mm}";
			}

			// Shows the closing time while a same-day shift is still running, or once an overnight
			// shift has started. A missing From or To skips this branch.
			if (today.To.HasValue && (
				(today.From.HasValue &&
					((today.To.Value > today.From.Value && staffLocalTime.TimeOfDay < today.To.Value) ||
					(today.To.Value < today.From.Value && today.From.Value <= staffLocalTime.TimeOfDay)))))
			{
				return $"до {today.To.Value:hh\\:mm}";
			}

			if (today.UntilLastGuest)
			{
				return "до последнего гостя";
			}
		}

		// Tomorrow counts only when it has an opening time; otherwise the search falls through to
		// the nearest day.
		CateringPoint_Schedule tomorrow = schedules.FirstOrDefault(x =>
			!x.IsDeleted &&
			x.DayOfWeek == ((dayOfWeek + 1) % 7));

		if (tomorrow != null)
		{
			if (tomorrow.From != null)
			{
				return $"с {tomorrow.From.Value:hh\\:mm} завтра";
			}
		}

		// The sort key puts tomorrow at 0, the day after at 1, and today last at 6. It cannot go
		// negative, because the lowest value is 0 + 6 − 6. For example, on Wednesday (3) a Friday
		// (5) row gives 1.
		CateringPoint_Schedule nearest = schedules.Where(x => !x.IsDeleted && x.From != null)
			.OrderBy(x => (x.DayOfWeek + 6 - dayOfWeek) % 7).FirstOrDefault();

		if (nearest != null)
		{
			return $"с {nearest.From:hh\\:mm} {GetDayNameGenitive((DayOfWeek)nearest.DayOfWeek)}";
		}

		return null;
	}

	private static string GetDayNameGenitive(DayOfWeek dayOfWeek)
	{
		// Indexing throws KeyNotFoundException for any value outside the seven days.
		Dictionary<DayOfWeek, string> dayNames = new()
		{
			{ DayOfWeek.Monday, "понедельника" },
			{ DayOfWeek.Tuesday, "вторника" },
			{ DayOfWeek.Wednesday, "среды" },
			{ DayOfWeek.Thursday, "четверга" },
			{ DayOfWeek.Friday, "пятницы" },
			{ DayOfWeek.Saturday, "субботы" },
			{ DayOfWeek.Sunday, "воскресенья" }
		};

		return dayNames[dayOfWeek];
	}

	private static bool GetIsOpen(DateTime restaurantLocalTime, ICollection<CateringPoint_Schedule> schedules)
	{
		// A point with no schedule rows is treated as open.
		if (schedules is null || schedules.Count == 0)
		{
			return true;
		}

		// Today's row is open if it is around the clock, is until-last-guest and has started, or
		// the time lies within From..To. A null To makes that last comparison false. An overnight
		// row is open from From on its own day, or up to To on the next day.
		return schedules.Any(s =>
		{
			if (s.DayOfWeek == (short)restaurantLocalTime.DayOfWeek)
			{
				if (s.DayAndNight ||
					(s.UntilLastGuest && s.From != null && s.From <= restaurantLocalTime.TimeOfDay) ||
					(s.From != null && s.From <= restaurantLocalTime.TimeOfDay && restaurantLocalTime.TimeOfDay <= s.To))
				{
					return true;
				}
				else if(s.From != null && s.To != null && s.From > s.To &&
					restaurantLocalTime.TimeOfDay >= s.From)
				{
					return true;
				}
			}
			else if (s.DayOfWeek == ((short)restaurantLocalTime.DayOfWeek + 6) % 7 && s.From != null && s.To != null && s.From > s.To &&
				restaurantLocalTime.TimeOfDay <= s.To)
			{
				return true;
			}

			return false;
		});
	}

	private static string[] GetPhone(string phones)
	{
		// Separators are trimmed from both ends, then whitespace, so "a;b;" splits into ["a","b"].
		// A null or empty result gives null rather than an empty array.
		string trimmedPhones = phones?.Trim(';').Trim();

		return !string.IsNullOrEmpty(trimmedPhones) ? trimmedPhones.Split(";") : null;
	}

	private static IEnumerable<RestaurantDetailsSchedule> GetSchedules
		(IEnumerable<CateringPoint_Schedule> schedules, DateTime staffLocalTime)
	{
		var periods = schedules.Select(s => new
		{
			s.DayOfWeek,
			IsAroundTheClock = s.DayAndNight,
			s.UntilLastGuest,
			TimeFrom = s.From,
			TimeTo = s.To
		})
		.ToArray();

		// With no periods at all, no days are returned, rather than seven empty ones.
		if (periods.Length == 0)
		{
			return Enumerable.Empty<RestaurantDetailsSchedule>();
		}

		// Ordering by day < Monday moves Sunday to the end, because false sorts first and the
		// stable sort keeps the other days in order. GroupJoin still emits days that have no
		// periods, each with an empty Periods list.
		return Enum.GetValues(typeof(DayOfWeek))
			.OfType<DayOfWeek>()
			.OrderBy(day => day < DayOfWeek.Monday)
			.GroupJoin(periods, day => (short)day, period => period.DayOfWeek, (day, dayPeriods) => new
			{
				DayOfWeek = day,
				Periods = dayPeriods
			})
			.Select(x => new RestaurantDetailsSchedule()
			{
				IsToday = x.DayOfWeek == staffLocalTime.DayOfWeek,
				DayOfWeek = x.DayOfWeek,
				Periods = x.Periods.Select(p => new RestaurantSchedulePeriod()
				{
					IsAroundTheClock = p.IsAroundTheClock,
					UntilLastGuest = p.UntilLastGuest,
					TimeFrom = p.TimeFrom,
					TimeTo = p.TimeTo
				})
			});
	}

	/// <summary>
	/// The average is rounded to one decimal with the default to-even midpoint rule, so 4.25
	/// becomes 4.2. No ratings gives 0.
	/// </summary>
	private static double GetRatingAverage(List<CateringPoint_Rating> ratings) =>
		ratings.Count > 0 ?
			Math.Round(ratings.Average(r => r.Value), 1) :
			0;
}
