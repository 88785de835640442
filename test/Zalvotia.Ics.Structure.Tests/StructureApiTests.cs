/*
 * End-to-end tests drive the app's HTTP API under /api/app through WebApplicationFactory, with one
 * host and database shared by all tests of the class. Each test makes a fresh Guid key, and each
 * time-range test uses its own year, so filters never see rows written by other tests. CrudAsync
 * runs a shared cycle of create, get, update, filtered hit and miss, an optional all-list, delete
 * and a final 404 for each resource. The other tests cover strain uploads and alarms, device
 * lookup and displacement queries, seeding some rows straight through repositories. Every request
 * goes through Call, which asserts the status code before parsing the body.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Xunit;
using Zalvotia.Ics.Structure.Records;

namespace Zalvotia.Ics.Structure;

/// <summary>
/// Points the Default connection string at a new empty temporary file, so each host starts with its
/// own database.
/// </summary>
public class StructureHost : WebApplicationFactory<Program>
{
    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={Path.GetTempFileName()}");
}

public class StructureApiTests(StructureHost host) : IClassFixture<StructureHost>
{
    private readonly HttpClient _client = host.CreateClient();
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own client and key while
    /// sharing the host.
    /// </summary>
    private readonly Guid _key = Guid.NewGuid();

    /// <summary>
    /// The name is b followed by the key, yet Name={_key} must hit, so the Name filter matches part
    /// of a name. OrderNum=1 misses only because the update changed it to 2.
    /// </summary>
    [Fact]
    public Task Structures_are_kept_and_filtered() =>
        CrudAsync("structure-info", new { name = $"b{_key}", orderNum = 1 }, new { name = $"b{_key}", orderNum = 2, description = "x" },
            $"Name={_key}&OrderNum=2&Description=x", $"Name={_key}&OrderNum=1", "all-list");

    /// <summary>
    /// Filter=C2 hits only after the update renamed the code from C1.
    /// </summary>
    [Fact]
    public Task Gnss_clients_are_kept_and_filtered() =>
        CrudAsync("structure-client", new { infoId = _key, code = "C1" }, new { infoId = _key, code = "C2" },
            $"InfoId={_key}&Filter=C2", $"InfoId={_key}&Filter=C1", $"all-list?infoId={_key}");

    [Fact]
    public async Task Nodes_are_kept_and_listed_through_their_client()
    {
        // A node needs an existing client, so one is made first under this test's key. The node
        // all-list is then reached by that client's infoId.
        var clientId = Id(await Post("structure-client", new { infoId = _key }));
        await CrudAsync("structure-node", new { clientId, code = "N1" }, new { clientId, code = "N2" },
            $"ClientId={clientId}&Filter=N2", $"ClientId={clientId}&Filter=N1", $"all-list?infoId={_key}");
    }

    /// <summary>
    /// Filter={_key} finds the client through its device number, while s1, the name before the
    /// update, no longer matches.
    /// </summary>
    [Fact]
    public Task Strain_clients_are_kept_and_filtered() =>
        CrudAsync("structure-strain-client", new { deviceNo = $"{_key}", name = "s1" }, new { deviceNo = $"{_key}", name = "s2" },
            $"Filter={_key}", $"Filter=s1", "all-list");

    [Fact]
    public async Task Upload_computes_strain_and_alarms_once_per_alarm_time()
    {
        var clientId = await CreateStrainClientAsync();
        // Fi 2 and Ti 20 must stay below the alarm, so no record is expected yet.
        await Upload("2031-01-01T10:00", 2, 20);
        Assert.Empty(Items(await Get($"structure-strain-alarm-record?ClientId={clientId}")));
        // Both readings come one minute apart, and both give value 14 (checked below), which is
        // over alarmValue 10. Only one alarm record is expected, so the second reading must fall
        // inside the client's alarmTime window.
        await Upload("2031-01-01T10:01", 3, 22);
        await Upload("2031-01-01T10:02", 3, 22);

        var data = Items(await Get("structure-strain-data?StartTime=2031-01-01&EndTime=2031-01-02"));
        // With k 2, fo 1, b 0.5, to 20 and baseValue 1, only the two readings with fi 3 and ti 22
        // should give e 15 and value 14.
        Assert.Equal(2, data.Count(d => d.GetProperty("e").GetDouble() == 15 && d.GetProperty("value").GetDouble() == 14));
        Assert.Single(Items(await Get($"structure-strain-alarm-record?ClientId={clientId}")));

        // An unknown device number fails the whole upload with 403. The message is
        // DeviceNoNotFound: followed by the number.
        var refused = await Call(HttpMethod.Post, "structure-upload-data", new[] { new { deviceNo = "none" } }, HttpStatusCode.Forbidden);
        Assert.Equal("DeviceNoNotFound:none", refused.GetProperty("error").GetProperty("message").GetString());
    }

    [Fact]
    public async Task Strain_client_is_found_by_device_number()
    {
        var clientId = await CreateStrainClientAsync();
        Assert.Equal(clientId, Id(await Get($"structure-upload-data/strain-client?deviceNo={_key}")));
    }

    [Fact]
    public async Task Strain_data_are_listed_by_time()
    {
        await CreateStrainClientAsync();
        await Upload("2032-01-01T10:00", 3, 22);
        // Single holds because no other test writes strain data in 2032.
        var id = Id(Items(await Get("structure-strain-data?StartTime=2032-01-01&EndTime=2032-01-02")).Single());
        Assert.Equal(id, Id(await Get($"structure-strain-data/{id}")));
    }

    [Fact]
    public Task Strain_alarm_records_are_kept_and_filtered() =>
        CrudAsync("structure-strain-alarm-record", new { clientId = _key, recordTime = "2033-01-01T10:00" },
            new { clientId = _key, recordTime = "2033-01-01T12:00" },
            $"ClientId={_key}&StartTime=2033-01-01T11:00", $"ClientId={_key}&EndTime=2033-01-01T11:00", null);

    [Fact]
    public async Task Displacement_alarm_records_are_listed_by_node_and_time()
    {
        // Alarm records are seeded through the repository because this test never creates them
        // through the API. The February record lies outside the one-day range, which keeps the
        // result single.
        await InsertAsync(new StructureAlarmRecord { NodeId = _key, RecordTime = new(2034, 1, 1) });
        await InsertAsync(new StructureAlarmRecord { NodeId = _key, RecordTime = new(2034, 2, 1) });
        var id = Id(Items(await Get($"structure-alarm-record?NodeId={_key}&StartTime=2034-01-01&EndTime=2034-01-02")).Single());
        Assert.Equal(id, Id(await Get($"structure-alarm-record/{id}")));
    }

    [Fact]
    public async Task Displacement_records_are_read_by_structure_node_and_time()
    {
        var nodes = new List<string>();
        // Two nodes belong to this test's structure key and one to an unrelated structure. Each
        // gets a 2035-01-01 record with De 1.
        foreach (var infoId in new[] { _key, _key, Guid.NewGuid() })
        {
            nodes.Add(Id(await Post("structure-node", new { clientId = Id(await Post("structure-client", new { infoId })) })));
            await InsertAsync(new StructureRecord { NodeId = Guid.Parse(nodes[^1]), RecordTime = new(2035, 1, 1), De = 1 });
        }

        // This extra record for the first node lies outside the query's one-day range.
        await InsertAsync(new StructureRecord { NodeId = Guid.Parse(nodes[0]), RecordTime = new(2035, 2, 1) });
        var query = $"InfoId={_key}&NodeId={nodes[0]}&StartTime=2035-01-01&EndTime=2035-01-02";
        foreach (var action in new[] { "node-data-list", "gnss-data" })
        {
            var items = Items(await Get($"structure-record/{action}?{query}"));
            // Both actions return one entry per node of the key's structure, so the third node is
            // left out.
            Assert.Equal(nodes[..2].Order(), items.Select(i => Id(i.GetProperty("node"))).Order());
            // De 1 on the stored record comes back as e 1.
            Assert.All(items, i => Assert.Equal(1, i.GetProperty("data")[0].GetProperty("e").GetDouble()));
        }

        // All-list by NodeId ignores the time range, so both records of the first node appear.
        Assert.Equal([nodes[0], nodes[0]], Items(await Get($"structure-record/all-list?NodeId={nodes[0]}")).Select(r => r.GetProperty("nodeId").GetString()));
        Assert.Single(Items(await Get($"structure-record/data-list?{query}")));
        // For the same query, the plain list gives three items where data-list gives one, so the
        // two filter differently.
        Assert.Equal(3, Items(await Get($"structure-record?{query}")).Length);

        var strainClientId = await CreateStrainClientAsync();
        await Upload("2035-01-01T10:00", 3, 22);
        // The strain client shares infoId with the key, so its 2035-01-01 upload appears here as
        // one client with one data row.
        var strain = Items(await Get($"structure-record/strain-data?{query}")).Single();
        Assert.Equal(strainClientId, Id(strain.GetProperty("client")));
        Assert.Equal(1, strain.GetProperty("data").GetArrayLength());
    }

    /// <summary>
    /// Hit and miss queries run after the update, so they must match the updated values, not the
    /// created ones. After delete, a get must return 404.
    /// </summary>
    private async Task CrudAsync(string service, object create, object update, string hitQuery, string missQuery, string allList)
    {
        var id = Id(await Post(service, create));
        Assert.Equal(id, Id(await Get($"{service}/{id}")));
        await Call(HttpMethod.Put, $"{service}/{id}", update);
        Assert.Equal(id, Id(Items(await Get($"{service}?{hitQuery}")).Single()));
        Assert.Empty(Items(await Get($"{service}?{missQuery}")));
        if (allList != null)
        {
            Assert.Contains(Items(await Get($"{service}/{allList}")), e => Id(e) == id);
        }

        await Call(HttpMethod.Delete, $"{service}/{id}");
        await Call(HttpMethod.Get, $"{service}/{id}", status: HttpStatusCode.NotFound);
    }

    /// <summary>
    /// The device number equals the key, which lets Upload and the lookup find this client. The
    /// numeric settings feed the strain values and alarm checks.
    /// </summary>
    private async Task<string> CreateStrainClientAsync() => Id(await Post("structure-strain-client",
        new { infoId = _key, deviceNo = $"{_key}", k = 2, fo = 1, b = 0.5, to = 20, baseValue = 1, alarmValue = 10, alarmTime = 5 }));

    /// <summary>
    /// Posts an array holding one reading, because the endpoint takes a batch.
    /// </summary>
    private Task Upload(string recordTime, double fi, double ti) =>
        Post("structure-upload-data", new[] { new { deviceNo = $"{_key}", recordTime, fi, ti } });

    private async Task InsertAsync<TEntity>(TEntity entity)
    {
        // A new scope gives its own repository and context. Passing autoSave true is required,
        // because the repository saves an insert only when asked.
        using var scope = host.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<IRepository<TEntity, Guid>>().InsertAsync(entity, true);
    }

    private Task<JsonElement> Get(string url) => Call(HttpMethod.Get, url);

    private Task<JsonElement> Post(string url, object body) => Call(HttpMethod.Post, url, body);

    private async Task<JsonElement> Call(HttpMethod method, string url, object body = null, HttpStatusCode status = HttpStatusCode.OK)
    {
        // A null body sends no content at all.
        var response = await _client.SendAsync(new(method, "/api/app/" + url) { Content = body == null ? null : JsonContent.Create(body) });
        Assert.Equal(status, response.StatusCode);
        var text = await response.Content.ReadAsStringAsync();
        // An empty body, such as from a delete, gives a default JsonElement that callers must not
        // read.
        return text == "" ? default : JsonDocument.Parse(text).RootElement;
    }

    private static string Id(JsonElement element) => element.GetProperty("id").GetString();

    /// <summary>
    /// List endpoints wrap their results in an items array.
    /// </summary>
    private static JsonElement[] Items(JsonElement list) => list.GetProperty("items").EnumerateArray().ToArray();
}
