/// <summary>
/// Contract for splitting received text or bytes into a PackageHead and a body, and for building a
/// heartbeat package.
/// </summary>
public interface IHeadFormater
{
    bool TryParse(string data, NetworkType type, out PackageHead head, out object body);
    bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes);
    byte[] BuildHearbeatPackage();
}
