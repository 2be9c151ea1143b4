/*
 * Feeds UpdateCheck.CheckAsync a fixed JSON feed through an HttpClient whose handler returns it
 * for any request. The tests check version comparison, skipping, the minimum version that makes an
 * update required, and picking the notice by preferred language. A body that is not JSON, or a
 * feed with no version, must throw instead of yielding no update.
 */
using System.Text;
using RalleTia.Core.Updates;

namespace RalleTia.Core.Tests;

public class UpdateCheckTests
{
    private const string Feed = """
        {"version":"1.2.0.0","downloadUrl":"https://www.product-site.example/download","minimumVersion":"1.1.0.0",
         "notices":{"en":"New","de":"Neu","pt-BR":"Novo"}}
        """;

    private sealed class FeedHandler(string body) : HttpMessageHandler
    {
        /// <summary>
        /// The request is ignored; every call gets a success response with the given body.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage { Content = new StringContent(body, Encoding.UTF8, "application/json") });
    }

    private static Task<AvailableUpdate?> Check(string current, string? skipped = null, string body = Feed, params string[] languages) =>
        UpdateCheck.CheckAsync(new HttpClient(new FeedHandler(body)), current, skipped, languages);

    [Fact]
    public async Task NewerOptionalReleaseIsOffered()
    {
        var update = await Check("1.1.0.0", languages: "en");
        Assert.Equal(new AvailableUpdate("1.2.0.0", false, new Uri("https://www.product-site.example/download"), "New"), update);
    }

    [Theory]
    [InlineData("1.1.0.0", null)] // optional and skipped: hidden
    [InlineData("1.0.9.0", true)] // below the minimum: required, the skip does not hide it
    public async Task SkipHidesOnlyAnOptionalUpdate(string current, bool? required) =>
        Assert.Equal(required, (await Check(current, skipped: "1.2.0.0"))?.IsRequired);

    [Fact]
    public async Task SameVersionGivesNone() => Assert.Null(await Check("1.2.0.0"));

    /// <summary>
    /// "de-AT" falls back to "de". "ja" matches nothing and "pt-BR" is taken next. "ja" alone falls
    /// to the "en" notice.
    /// </summary>
    [Theory]
    [InlineData("Neu", "de-AT", "en")]
    [InlineData("Novo", "ja", "pt-BR")]
    [InlineData("New", "ja")] // nothing matches: the fallback language
    public async Task NoticeFollowsPreferredLanguages(string notice, params string[] languages) =>
        Assert.Equal(notice, (await Check("1.0.0.0", languages: languages))!.Notice);

    /// <summary>
    /// A missing version is an error that throws, not a feed without an update.
    /// </summary>
    [Theory]
    [InlineData("not json")]
    [InlineData("""{"downloadUrl":"https://www.product-site.example/download"}""")]
    public async Task UnreadableFeedThrows(string body) =>
        await Assert.ThrowsAnyAsync<System.Text.Json.JsonException>(() => Check("1.0.0.0", body: body));
}
