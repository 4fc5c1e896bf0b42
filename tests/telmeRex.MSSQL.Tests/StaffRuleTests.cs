using telmeRex.MSSQL.Models;
using telmeRex.MSSQL.Repositories;
using telmeRex.Utils;
using Xunit;

namespace telmeRex.MSSQL.Tests;

public class StaffRuleTests
{
    [Fact]
    public void GetChargeRule_IsFreeForCardHoldingPrivatePerson_ElseStoredRule()
    {
        var repository = new StaffRepository(new DbFactory(() => null), null);
        var staff = new Staff { ChargeRuleId = (short)ChargeRule.Week, IsFizik = true, FizikLimit = 500 };

        Assert.Equal(ChargeRule.Week, repository.GetChargeRule(staff));

        staff.BindingCards.Add(new BindingCard());
        Assert.Equal(ChargeRule.Free, repository.GetChargeRule(staff));

        staff.IsFizikBlocked = true;
        Assert.Equal(ChargeRule.Week, repository.GetChargeRule(staff));
    }
}
