using System;
using System.Linq;
using dorbenor.reporting.dynamic.columns;
using Example;
using Soneta.Business;
using Xunit;

public class HostTests
{
    [Fact]
    public void ActionAddsOnlyNewColumns()
    {
        var session = new Session();
        Assert.Equal("Dodano elementów: 2", Host.Act(session, "DynamicColumns", "Płace", new[] { "Płaca", "Premia", "Premia" }));
        Assert.Equal("Dodano elementów: 1", Host.Act(session, "DynamicColumns", "Płace", new[] { "Premia", "Dodatek" }));
        Assert.Equal("Dodano elementów: 1", Host.Act(session, "DynamicColumns", "Inne", new[] { "Premia" }));
        var columns = session.Rows.OfType<DynamicColumn>();
        Assert.Equal(new[] { "Płace Płaca", "Płace Premia", "Płace Dodatek", "Inne Premia" }, columns.Select(c => c.Category + " " + c.Name));
        Assert.All(columns, c => Assert.Equal("WypElement", c.TableName));
    }

    [Fact]
    public void HostRefusesValuesAndHidesActionOnOtherPages()
    {
        var session = new Session();
        foreach (var category in new[] { "", new string('x', 26) })
            Assert.Contains("Category", Assert.Throws<ArgumentException>(() => Host.Act(session, "DynamicColumns", category, new[] { "Premia" })).Message);
        Assert.Null(Host.Act(session, "Other", "Płace", new[] { "Premia" }));
        Assert.Empty(session.Rows);
        Assert.Equal("Dodano elementów: 1", Host.Act(session, "DynamicColumns", new string('x', 25), new[] { "Premia" }));
    }
}
