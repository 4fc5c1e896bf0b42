namespace telmeRex.MSSQL;

/// <summary>
/// Members without an initializer take the previous value plus one, starting from Common = 0 and
/// running up to AvailableDaysJob = 89. Inserting or reordering a member shifts every implicit
/// value after it. Any number already stored or exchanged would then name a different type.
/// </summary>
public enum NotificationTypes
{
    /// <summary>
    /// Простое общее инфо сообщение
    /// </summary>
    Common,
    /// <summary>
    /// Уведомление о дне заказа
    /// </summary>
    Day,
    /// <summary>
    /// Уведомление о том что срок годности баланса заканчивается
    /// </summary>
    WeekBeforeNegativeBalance,
    /// <summary>
    /// Уведомление о смене пароля с сгенерированным новым паролем
    /// </summary>
    GeneratePassword,
    /// <summary>
    /// Уведомление о запросе на смену пароля
    /// </summary>
    ResetPassword,
    /// <summary>
    /// Уведомление о смене пароля
    /// </summary>
    NewPassword,
    /// <summary>
    /// Уведомление о добавлении в систему нового пользователя
    /// </summary>
    NewUser,
    /// <summary>
    /// Уведомление с приглашением пользователя в систему
    /// </summary>
    GenerateInvite,
    /// <summary>
    /// Фиктивный тип, нужен для определения того, еще не было достигнуто минимально допустимое
    /// значение баланса истории сообщений о минимальном значении баланса фирмы
    /// </summary>
    MinBalanceFeedCompany,
    /// <summary>
    /// Фиктивный тип, нужен для определения того, еще не было достигнуто минимально допустимое
    /// значение баланса истории сообщений о минимальном значении баланса клиента
    /// </summary>
    MinBalanceClient,
    /// <summary>
    /// Фиктивный тип, нужен для определения того, еще не было достигнуто минимально допустимое
    /// значение баланса истории сообщений о минимальном значении баланса сотрудника
    /// </summary>
    MinBalanceStaff,
    /// <summary>
    /// Уведомление о необходимости заказать свеженькие пирожочки))
    /// </summary>
    DeliveryFriday,
    /// <summary>
    /// Уведомление корректировке доставцикой адреса и телефона
    /// </summary>
    DeliveryCorrecting,
    /// <summary>
    /// Уведомление об успешном сохранении меню ресторана
    /// </summary>
    MenuSavedSuccess,
    /// <summary>
    /// Уведомление по ошибкам при сохранении меню ресторана
    /// </summary>
    MenuSavedMessage,
    /// <summary>
    /// Напоминание на следующий день заранее - внести меню ресторана
    /// </summary>
    MenuReminderMessage,
    /// <summary>
    /// Уведомление стаффу о создании заказа
    /// </summary>
    OrderCreated,
    /// <summary>
    /// Уведомление ресторану об изменении в заказе
    /// </summary>
    OrderChanged,
    /// <summary>
    /// Нужно создать заказ
    /// </summary>
    NeedToCreateOrder,
    /// <summary>
    /// Подтверждение заказа ресторану
    /// </summary>
    OrderCommited,
    /// <summary>
    /// Ответ о том, что заказ был отменен
    /// </summary>
    OrderCanceled,
    /// <summary>
    /// FizikBlocked is 21.
    /// </summary>
    FizikBlocked,
    /// <summary>
    /// Уведомление о том что оплата добавлена успешно
    /// </summary>
    AlfaOrderProceeded,
    /// <summary>
    /// Уведомление о том что оплата не добавлена
    /// </summary>
    AlfaOrderFailedToProceed,
    /// <summary>
    /// Подтверждение заказа ресторану с указанием, на каком юзере ресторанный сотрудник.
    /// </summary>
    OrderCommitedOrganisation,
    /// <summary>
    /// Уведомление для регистрации и к добавлению карты и фото
    /// </summary>
    StaffRegistration,
    /// <summary>
    /// Уведомление о том,что разрешение на списание денег после отмены заказа не дано
    /// </summary>
    AlfaOrderDeclineNotAllowed,
    /// <summary>
    /// Уведомление о том, что к списанию денег после отмены заказа недостаточно средств на карте
    /// </summary>
    AlfaOrderDeclineNotEnoughMoney,
    /// <summary>
    /// Напоминание об условиях отмены заказа (часы)
    /// </summary>
    OrderCancelingReminderMessage,
    /// <summary>
    /// Уведомление, что обедающий является ужинающим
    /// </summary>
    DinnerOrder,
    /// <summary>
    /// Челлендж - напоминание, что комнату можно отменить
    /// </summary>
    JoinOrderCancelingRemindMessage,
    /// <summary>
    /// Челлендж - напоминание, нельзя присоединяться к комнате
    /// </summary>
    JoinOrderNotAllowRemindMessage,
    /// <summary>
    /// Челлендж - сообщение о том, что комната отменена
    /// </summary>
    JoinOrderCancelingMessage,
    /// <summary>
    /// Челлендж - сообщение о том, что к комнате, хозяином которой является создатель этого сообщения, присоединиться можно
    /// </summary>
    JoinOrderNotAllowMessage,
    /// <summary>
    /// Челлендж - с сообщением о подтверждении заказа комнаты
    /// </summary>
    JoinOrderCommit,
    /// <summary>
    /// Перерасчет комиссии задним числом
    /// </summary>
    CommissionRecalculation,
    /// <summary>
    /// Оставлен комментарий
    /// </summary>
    OrderNewComments,
    /// <summary>
    /// Уведомление о первой доставке клиенту
    /// </summary>
    DeliveryWelcome,
    /// <summary>
    /// Счета (акты на оплату) на юр лиц за неделю
    /// </summary>
    WeeklyBill,
    /// <summary>
    /// Платежное поручение на возврат денег физикам
    /// </summary>
    PaymentOrder,
    /// <summary>
    /// Уведомление ресторану о том что была произведена корректировка по базе а следовательно и по заказам
    /// </summary>
    OrderCorrections,
    /// <summary>
    /// Платежное поручение - подтверждение
    /// </summary>
    PaymentOrderConfirmation,
    /// <summary>
    /// Платежное поручение - напоминание о том, в чем ресторан должен подтвердить заказ
    /// </summary>
    PaymentOrderAcceptingRemind,
    /// <summary>
    /// Платежное поручение - в чем ресторан подтвердил заказ
    /// </summary>
    PaymentOrderAccepting,
    /// <summary>
    /// Платежное поручение - ответ об отмене выбранного заказа чек-ина
    /// </summary>
    PaymentOrderCanceling,
    /// <summary>
    /// Платежное поручение - сообщение для ресторана об отмене выбранного заказа чек-ина
    /// </summary>
    PaymentOrderCancelingForRestaurant,
    /// <summary>
    /// Уведомление об ответе на администраторском сайте на проблему физика
    /// </summary>
    SupportMessage,
    /// <summary>
    /// Уведомление на неделю вперед о дне покупки стаффа
    /// </summary>
    StaffSettingsJob,
    /// <summary>
    /// WhereToComment is 48.
    /// </summary>
    WhereToComment,
    /// <summary>
    /// Уведомление на за день до доставки в выходной день
    /// </summary>
    RemindAboutNextDayOrderJob,
    /// <summary>
    /// These three take 50, 51 and 52.
    /// </summary>
    OfflineDevicesNotificationJob,
    UserCabinetPaymentJob,
    PaymentByCheckin,
    /// <summary>
    /// Уведомление организатору челленнджа об оплате
    /// </summary>
    JoinOrderCommited,
    /// <summary>
    /// Уведомление ресторану о том что пригласитель не подтвердил получение заказа не результату клика по ссылке в рассылке
    /// </summary>
    RestaurantNotConfirmedReceiptOrder,
    /// <summary>
    /// Оповещение на сотовый телефон физика о необходимости подтверждения заказа
    /// </summary>
    SmsNotificationToConfirmOrder,
    /// <summary>
    /// Челлендж - сообщение организатору об оплате заказа комнаты - отправляется только смс
    /// </summary>
    JoinOrderCommitedText,
    /// <summary>
    /// Уведомление о том что физику был изменен лимит
    /// </summary>
    FizikChangedLimit,
    /// <summary>
    /// Уведомление о том, что формируется новый Счет на менеджера по юр лицам
    /// </summary>
    MonthlyBill,
    /// <summary>
    /// Еженедельный отчет о бюджете Стаффа
    /// </summary>
    PeriodicBillReport,
    /// <summary>
    /// Для создания смс по массовой рассылке из админки
    /// </summary>
    SmsNotification,
    /// <summary>
    /// Тейкэвей - уведомление о том, что при неподтвержденном заказе автоматическая отмена собирается удалить комнату
    /// </summary>
    TakeAwayOrderCancelingMessage,
    /// <summary>
    /// Тейкавей - события закрытия закза и сопутствующих уведомлений
    /// </summary>
    TakeAwayOrderCommit,
    /// <summary>
    /// Тейкэвей - уведомление о том что к комнате не возможно присоединиться, т.к. до сих пор не был оплачен заказ организатором
    /// </summary>
    TakeAwayOrderNotAllowMessage,
    /// <summary>
    /// Тейкэвей - уведомление текущему пользователю об оплате файга
    /// </summary>
    TakeAwayOrderCommitted,
    /// <summary>
    /// Тейкэвей - уведомление текущему пользователю об оплате файга в ресторане - будет отправлена смс
    /// </summary>
    TakeAwayOrderCommittedText,
    /// <summary>
    /// Тейкэвэй - сообщение о том, что заказ организатора до сих пор не был оплачен и в комнату еще можно присоединиться
    /// </summary>
    TakeAwayCancelingRemindMessage,
    /// <summary>
    /// Челлендж - сообщение о том, что заказ организатора до сих пор не был оплачен и в комнату еще можно присоединиться
    /// </summary>
    JoinOrderRemindMessage,
    /// <summary>
    /// Тейкэйвэй - сообщение о том, что к комнате, хоязином которой является создатель этого сообщения, присоединиться можно
    /// </summary>
    TakeAwayOrderRemindMessage,
    /// <summary>
    /// Уведомление о том что на адрес ресторана был направлен завяка на открытие
    /// </summary>
    NewRestaurantRequestMessage,
    /// <summary>
    /// Media is 70 and LineCookTransactionCorrelation is 71.
    /// </summary>
    Media,
    LineCookTransactionCorrelation,
    /// <summary>
    /// Уведомление на неделю о том что доставка будет в будний день
    /// </summary>
    DeliveryNextDayPreOrder,
    /// <summary>
    /// These text variants take 73, 74 and 75. They are values distinct from OrderCommited,
    /// DeliveryFriday and DeliveryNextDayPreOrder.
    /// </summary>
    OrderCommittedText,
    DeliveryFridayText,
    DeliveryNextDayPreOrderText,
    /// <summary>
    /// Уведомление о том, что уже доступен бюджет, который подлежит сжиганию
    /// </summary>
    StaffSettingsNotification,
    /// <summary>
    /// Заморозка средств на карте в виде заранее полученной ранее компенсации
    /// </summary>
    HoldClientCorporateBankTransactionNextDay,
    /// <summary>
    /// Оповещение о том, что из-за бездействия срок накопления лимитов сброшен
    /// </summary>
    AccumulatedCompensationReset,
    /// <summary>
    /// Оповещение ресторану о том что заказ был удалить покупателем
    /// </summary>
    CustomerOrderDeleted,
    /// <summary>
    /// Отмена затребованой выдачи продукции по решению ресторана
    /// </summary>
    CanceledByRestaurantSystemMessage,
    /// <summary>
    /// Оповещение ресторану о том что на его комментарий был получен ответ
    /// </summary>
    CateringPointCommentAnswered,
    /// <summary>
    /// Оплата юр лица по периоду
    /// </summary>
    ClientPeriodPayment,
    /// <summary>
    /// Таймер подтверждения заказа при закрытии челленджа
    /// </summary>
    JoinOrderConfirm,
    /// <summary>
    /// BankCardExpiration is 84.
    /// </summary>
    BankCardExpiration,
    /// <summary>
    /// Проверка на корректность информации в будущих рестораннах
    /// </summary>
    CateringPointFutureSettingsJob,
    /// <summary>
    /// Проверяет на наличие заказов со статусом заказа "5" (Не подтвержден) и отправляет майл с отчетом об их наличии
    /// </summary>
    NotConfirmedOrdersReportJob,
    /// <summary>
    /// Уведомление ресторану о том что заказ был удалить менеджером
    /// </summary>
    OrderDeletedByAdmin,
    /// <summary>
    /// DorrevoOrdersReportJob is 88 and AvailableDaysJob is 89, which leaves 90 unused before the
    /// explicit 91. Adding two members above this point would produce an implicit 91 and duplicate
    /// VendingDeviceSupportReport. C# accepts duplicate enum values without error, so the collision
    /// would pass unnoticed.
    /// </summary>
    DorrevoOrdersReportJob,
    AvailableDaysJob,
    /// <summary>
    /// The explicit 91 fixes this value whatever comes above it, and VendingProductSupportReport
    /// follows as 92.
    /// </summary>
    VendingDeviceSupportReport = 91,
    VendingProductSupportReport,
    /// <summary>
    /// The explicit 100 fixes MenuSync. Values 93 through 99 are unused, so at most seven members
    /// fit after VendingProductSupportReport before an implicit value collides with 100.
    /// </summary>
    MenuSync = 100,
    /// <summary>
    /// MenuStopListSync is 101, and the members after it run 102 through 105, ending with
    /// CommonTemplate.
    /// </summary>
    MenuStopListSync,
    // типы данных синхронизации для внутреннего вендинга
    SendVendingOrders,
    GeneratePasswordUser,
    SyncDeliveryAreas,
    CommonTemplate
}

/// <summary>
/// Every value is set explicitly, so reordering the members does not change their numbers.
/// </summary>
public enum NotificationGroupType
{
    /// <summary>
    /// None is 0, the value an unset field of this type holds by default.
    /// </summary>
    None = 0,
    Order = 1,
    Spending = 2,
    Reviews = 3
}
