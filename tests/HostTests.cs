/*
 * Drives Host.Act and Host.Edit against a fresh in-memory Session in each test and checks the rows
 * and text they leave. The tests cover which names the action adds, which Params values the host
 * refuses, and what code and captions the extenders store.
 */
using System;
using System.Linq;
using dorbenor.reporting.dynamic.columns;
using dorbenor.reporting.dynamic.columns.UI.Extender;
using Example;
using Soneta.Business;
using Xunit;

public class HostTests
{
    [Fact]
    public void ActionAddsOnlyNewColumns()
    {
        var session = new Session();
        // "Premia" appears twice in one call but is added once: three names give two rows.
        Assert.Equal("Dodano elementów: 2", Host.Act(session, "DynamicColumns", "Płace", new[] { "Płaca", "Premia", "Premia" }));
        // "Premia" already exists in "Płace", so only "Dodatek" is added.
        Assert.Equal("Dodano elementów: 1", Host.Act(session, "DynamicColumns", "Płace", new[] { "Premia", "Dodatek" }));
        // The same name under another category counts as new.
        Assert.Equal("Dodano elementów: 1", Host.Act(session, "DynamicColumns", "Inne", new[] { "Premia" }));
        var columns = session.Rows.OfType<DynamicColumn>();
        Assert.Equal(new[] { "Płace Płaca", "Płace Premia", "Płace Dodatek", "Inne Premia" }, columns.Select(c => c.Category + " " + c.Name));
        Assert.All(columns, c => Assert.Equal("WypElement", c.TableName));
    }

    [Fact]
    public void HostRefusesValuesAndHidesActionOnOtherPages()
    {
        var session = new Session();
        // An empty Category fails the required check and 26 characters fail the length check. Both
        // messages name the property.
        foreach (var category in new[] { "", new string('x', 26) })
            Assert.Contains("Category", Assert.Throws<ArgumentException>(() => Host.Act(session, "DynamicColumns", category, new[] { "Premia" })).Message);
        Assert.Null(Host.Act(session, "Other", "Płace", new[] { "Premia" }));
        // Neither refused nor hidden calls add any row.
        Assert.Empty(session.Rows);
        // 25 characters pass, so the test expects Category's limit to be 25.
        Assert.Equal("Dodano elementów: 1", Host.Act(session, "DynamicColumns", new string('x', 25), new[] { "Premia" }));
    }

    [Fact]
    public void EditorsStoreAndShowCodeWithIdentifiers()
    {
        var session = new Session();
        Host.Act(session, "DynamicColumns", "2026 Płace", new[] { "Płaca zasadnicza" });
        Host.Edit(session, "2026 Płace");
        var column = session.Rows.OfType<DynamicColumn>().Single();
        var group = session.Rows.OfType<ColumnGroup>().Single();
        var link = session.Rows.OfType<ColumnGroupLink>().Single();
        // The expected texts follow the stub's AddRow numbering: the column gets ID 1 and the
        // group ID 2. They also follow its MakeIdent: "2026 Płace" becomes "2026_Płace" and gains
        // a leading "_" because it starts with a digit.
        var code = new[] { "decimal DynamicColumn1() => 0;", "class ColumnGroup2 { }", "\"_2026_Płace: Płaca_zasadnicza\"" };
        Assert.Equal(code, new[] { column.Code, group.Code, link.CaptionCode });
        // New extenders over the same rows read back the same text that the rows hold.
        Assert.Equal(code, new[] { new DynamicColumnExtender { Row = column }.Code.Code, new ColumnGroupExtender { Row = group }.Code.Code, new ColumnGroupLinkExtender { Row = link }.CaptionCode.Code });
    }
}
