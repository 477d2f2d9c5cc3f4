// Stand-in for the phone's platform services that MAUI leaves unimplemented on plain net10.0
// (preferences store, secure storage, browser, launcher, dialer, SMS, e-mail, vibration, geocoding, device info, named font sizes).
// What a phone would open or do is printed as a notice instead.
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Storage;

namespace PhoneHost;

/// <summary>The app's preferences, kept in a JSON file.</summary>
class FilePreferences : IPreferences
{
    readonly string path;
    readonly Dictionary<string, JsonElement> values;

    public FilePreferences(string path)
    {
        this.path = path;
        values = File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) ?? new()
            : new();
    }

    static string Key(string key, string sharedName) => sharedName == null ? key : sharedName + "/" + key;

    void Save() => File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));

    public bool ContainsKey(string key, string sharedName = null) => values.ContainsKey(Key(key, sharedName));

    public void Remove(string key, string sharedName = null)
    {
        if (values.Remove(Key(key, sharedName)))
            Save();
    }

    public void Clear(string sharedName = null)
    {
        foreach (var k in values.Keys.Where(k => sharedName == null ? !k.Contains('/') : k.StartsWith(sharedName + "/")).ToList())
            values.Remove(k);
        Save();
    }

    public void Set<T>(string key, T value, string sharedName = null)
    {
        if (value == null)
            values.Remove(Key(key, sharedName));
        else
            values[Key(key, sharedName)] = JsonSerializer.SerializeToElement(value);
        Save();
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        if (!values.TryGetValue(Key(key, sharedName), out var v))
            return defaultValue;
        try { return v.Deserialize<T>(); }
        catch (JsonException) { return defaultValue; }
    }
}

/// <summary>The phone's secure storage (a keystore on a device): kept beside the preferences, under their shared name "SecureStorage".</summary>
class HostSecureStorage(IPreferences preferences) : ISecureStorage
{
    /// <summary>
    /// Values are kept unencrypted in the preferences JSON file, unlike MAUI's SecureStorage, which
    /// encrypts them with the platform keystore.
    /// </summary>
    const string Shared = "SecureStorage";

    public Task<string> GetAsync(string key) => Task.FromResult(preferences.Get<string>(key, null, Shared));

    public Task SetAsync(string key, string value)
    {
        preferences.Set(key, value, Shared);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        bool found = preferences.ContainsKey(key, Shared);
        preferences.Remove(key, Shared);
        return found;
    }

    public void RemoveAll() => preferences.Clear(Shared);
}

class HostBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        // Only prints a notice and reports true; MAUI's Browser actually opens the page.
        Phone.Notice("browser opens " + uri);
        return Task.FromResult(true);
    }
}

class HostLauncher : ILauncher
{
    /// <summary>
    /// Always true, while MAUI's Launcher asks the platform whether an installed app can open the
    /// URI.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri)
    {
        Phone.Notice("launcher opens " + uri);
        return Task.FromResult(true);
    }

    public Task<bool> OpenAsync(OpenFileRequest request)
    {
        Phone.Notice("launcher opens file " + request.File?.FullPath);
        return Task.FromResult(true);
    }

    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
}

class HostPhoneDialer : IPhoneDialer
{
    public bool IsSupported => true;

    public void Open(string number) => Phone.Notice("dialer calls " + number);
}

class HostSms : ISms
{
    public bool IsComposeSupported => true;

    public Task ComposeAsync(SmsMessage message)
    {
        Phone.Notice($"SMS to {string.Join(", ", message?.Recipients ?? new())}: {message?.Body}");
        return Task.CompletedTask;
    }
}

class HostEmail : IEmail
{
    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage message)
    {
        Phone.Notice($"e-mail to {string.Join(", ", message?.To ?? new())}: {message?.Subject} | {message?.Body}");
        return Task.CompletedTask;
    }
}

class HostVibration : IVibration
{
    public bool IsSupported => true;

    public void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));

    public void Vibrate(TimeSpan duration) => Phone.Notice($"vibrates {duration.TotalMilliseconds:0} ms");

    public void Cancel() { }
}

/// <summary>Finds the places the seed data names; any other address is not found.</summary>
class HostGeocoding : IGeocoding
{
    readonly List<(string Address, double Latitude, double Longitude)> places = new();

    public HostGeocoding(string seedFile)
    {
        if (seedFile == null || !File.Exists(seedFile))
            return;
        using var doc = JsonDocument.Parse(File.ReadAllText(seedFile));
        if (!doc.RootElement.TryGetProperty("places", out var list))
            return;
        foreach (var p in list.EnumerateArray())
            places.Add((p.GetProperty("address").GetString(), p.GetProperty("latitude").GetDouble(), p.GetProperty("longitude").GetDouble()));
    }

    public Task<IEnumerable<Location>> GetLocationsAsync(string address)
    {
        // Only exact seed addresses match, ignoring case and outer spaces; MAUI's Geocoding asks a
        // platform service for any address.
        var found = places.Where(p => string.Equals(p.Address?.Trim(), address?.Trim(), StringComparison.OrdinalIgnoreCase))
            .Select(p => new Location(p.Latitude, p.Longitude)).ToList();
        return Task.FromResult<IEnumerable<Location>>(found);
    }

    /// <summary>
    /// Always empty here; MAUI reverse-geocodes the coordinates through the platform.
    /// </summary>
    public Task<IEnumerable<Placemark>> GetPlacemarksAsync(double latitude, double longitude) =>
        Task.FromResult<IEnumerable<Placemark>>(new List<Placemark>());
}

class HostDeviceInfo : IDeviceInfo
{
    public string Model => "PhoneHost";
    public string Manufacturer => "PhoneHost";
    public string Name => "PhoneHost";
    /// <summary>
    /// These are fixed values, so the app always sees an Android 14 virtual phone, whatever machine
    /// runs it.
    /// </summary>
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}

/// <summary>The sizes behind FontSize="Small|Medium|Large|..." as Android gives them.</summary>
class HostFontNamedSizes : Microsoft.Maui.Controls.Internals.IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 14,
        NamedSize.Medium => 17,
        NamedSize.Large => 22,
        NamedSize.Body => 16,
        NamedSize.Header => 96,
        NamedSize.Title => 24,
        NamedSize.Subtitle => 16,
        NamedSize.Caption => 12,
        _ => 14,
    };
}
