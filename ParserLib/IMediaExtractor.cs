/// <summary>
/// Описывает функции, которые должны содержать класс парсера
/// </summary>
internal interface IMediaExtractor
{
    /// <summary>
    /// Passed by ref, so an implementation may replace the caller's MediaInfo value.
    /// </summary>
    void Extract(ref CommonLib.MediaInfo mediaInfo);
}
