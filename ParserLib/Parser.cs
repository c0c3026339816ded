/*
 * Runs a media-page extraction on a background thread, and callers poll getters for the outcome.
 * The setters store credentials and proxy settings. parse(url) checks connectivity, packs these
 * settings into a new MediaInfo and starts ParseThread, which gets a host-specific IMediaExtractor
 * from MediaExtractorFactory and runs it under a System.Timers.Timer. The worker and the timer
 * callback race to finish the run, and stopParse lets only the first of them clear the thread
 * field and record the error and STOPED state. Callers poll getParserState until it reports
 * STOPED, then read getError and getMediaInfo.
 */
using System;
using System.Net;
using System.Timers;
using CommonLib;

namespace ParserLib
{
    public class Parser
    {
        private string url;
        private Error mError;
        private MediaInfo mediaInfo;
        private string login;
        private string password;
        private string proxyAddress;
        private string proxyLogin;
        private string proxyPassword;
        /// <summary>
        /// Timeout timer for the current run. startTimer creates it after the parser is chosen, and
        /// stopTimer discards it.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Identifies the current run. It is set when a run starts and cleared by whichever of the
        /// worker or the timer calls stopParse first. A thread that no longer matches this field
        /// has its outcome ignored.
        /// </summary>
        private System.Threading.Thread thread;
        private ParserState mParserState;

        public Parser()
        {
        }

        /// <summary>
        /// Установка таймаута на получение ссылок
        /// </summary>
        /// <param name="timeout">таймаут в милисекундах</param>
        /// <returns></returns>
        public void setTimeout(int timeout)
        {
            // PARSER_TIMEOUT is a static member of Constants, so this value applies to every
            // Parser instance from its next startTimer. It becomes the timer Interval, which
            // rejects zero or negative values: with setTimeout(0), startTimer throws inside
            // parse() and the run ends with UNKNOWN_ERR.
            Constants.PARSER_TIMEOUT = timeout;
        }

        /// <summary>
        /// Установка адреса http-прокси сервера через который будет осуществляться запрос
        /// </summary>
        /// <param name="proxyAddr">адрес http-прокси сервера</param>
        /// <returns></returns>
        public void setProxyAddress(string proxyAddr)
        {
            proxyAddress = proxyAddr;
        }

        /// <summary>
        /// Установка логина для авторизации на прокси сервере
        /// </summary>
        /// <param name="proxyLogin">логин</param>
        /// <returns></returns>
        public void setProxyLogin(string proxyLogin)
        {
            this.proxyLogin = proxyLogin;
        }

        /// <summary>
        /// Устаовка пароля для авторизации на прокси сервере
        /// </summary>
        /// <param name="proxyPassword">пароль</param>
        /// <returns></returns>
        public void setProxyPassword(string proxyPassword)
        {
            this.proxyPassword = proxyPassword;
        }

        /// <summary>
        /// Установка логина на видерохостинге (при необходимости авторизации)
        /// </summary>
        /// <param name="login">логин</param>
        /// <returns></returns>
        public void setLoign(string login)
        {
            this.login = login;
        }

        /// <summary>
        /// Установка пароля на видеохостинге (при необходимости авторизации)
        /// </summary>
        /// <param name="password">пароль</param>
        /// <returns></returns>
        public void setPassword(string password)
        {
            this.password = password;
        }

        /// <summary>
        /// Получение информации об ошибке
        /// </summary>
        /// <returns>информация об ошибке</returns>
        public Error getError()
        {
            return mError;
        }

        /// <summary>
        /// Получение информации о видеофайле
        /// </summary>
        /// <returns>инфорамция о видеофайле</returns>
        public MediaInfo getMediaInfo()
        {
            return mediaInfo;
        }

        /// <summary>
        /// Получение состояния парсера
        /// </summary>
        /// <returns>состояние парсера</returns>
        public CommonLib.ParserState getParserState()
        {
            return mParserState;
        }

        /// <summary>
        /// Запуск парсинга по странице с видеофайлом
        /// </summary>
        /// <param name="url">адрес страницы с видеофайлом</param>
        /// <returns></returns>
        public void parse(string url)
        {
            // State and error are reset at the start of each call. Callers see STARTED until a
            // failure below or the worker or timer records a result.
            mParserState = CommonLib.ParserState.STARTED;
            mError = CommonLib.Error.OK;
            // A null or empty url ends the call at once with MEDIA_NOT_FOUND_ERR, and no thread is
            // started.
            if (string.IsNullOrEmpty(url))
            {
                mParserState = CommonLib.ParserState.STOPED;
                mError = CommonLib.Error.MEDIA_NOT_FOUND_ERR;
            }
            else
            {
                try
                {
                    // Connectivity is checked before any thread exists. On failure the call
                    // returns with STOPED already set, and url, mediaInfo and thread are left as
                    // they were.
                    Checker.checkInternetConnection();
                }
                catch(InternetConnectionException)
                {
                    mParserState = CommonLib.ParserState.STOPED;
                    mError = CommonLib.Error.INTERNET_CONNECTION_ERR;
                    return;
                }
                catch(Exception)
                {
                    mParserState = CommonLib.ParserState.STOPED;
                    mError = CommonLib.Error.UNKNOWN_ERR;
                    return;
                }
                // url must be stored before initMediaInfo, which copies it into PageUrl.
                this.url = url;
                initMediaInfo();
                thread = new System.Threading.Thread(ParseThread);
                thread.IsBackground = true;
                thread.Name = StringDecoder.DecodeString(-840774552);
                // The field is assigned before Start so the worker's stopParse comparison can
                // match. As a background thread, it does not keep the process alive.
                thread.Start();
            }
        }

        /// <summary>
        /// Создает объект медиа-информации
        /// </summary>
        private void initMediaInfo()
        {
            mediaInfo = new MediaInfo();
            mediaInfo.PageUrl = url;
            // Login details are attached only when both login and password are non-empty. If
            // either is missing, mediaInfo.Login is left unset.
            if (!(string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password)))
            {
                LoginInfo loginInfo = new LoginInfo();
                loginInfo.Login = login;
                loginInfo.Password = password;
                mediaInfo.Login = loginInfo;
            }
            // The proxy is attached whenever an address is set, even if the proxy login or
            // password is null.
            if (!string.IsNullOrEmpty(proxyAddress))
            {
                ProxyInfo proxy = new ProxyInfo();
                proxy.ProxyUrl = proxyAddress;
                proxy.ProxyLogin = proxyLogin;
                proxy.ProxyPassword = proxyPassword;
                mediaInfo.Proxy = proxy;
            }
            mediaInfo.QualityInfos = new System.Collections.Generic.List<QualityInfo>();
            // Each run gets a new CookieContainer, so cookies from one page are not carried into
            // the next run.
            mediaInfo.Cookie = new CookieInfo();
            CookieContainer cookies = new CookieContainer();
            mediaInfo.Cookie.Cookies = cookies;
        }

        /// <summary>
        /// Отмена таймера
        /// </summary>
        private void stopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
        }

        /// <summary>
        /// Завершает запуск парсинга в потоке parseThread и отменяет его таймер
        /// </summary>
        /// <param name="parseThread">поток запуска</param>
        /// <returns>false, если запуск уже завершён (по таймауту или новым запуском)</returns>
        private bool stopParse(System.Threading.Thread parseThread)
        {
            // CompareExchange atomically swaps thread to null only if it still holds parseThread.
            // The first caller for a run, either the finishing worker or the firing timer, gets
            // true and owns the final result; the second gets false. A run replaced by a later
            // parse(url) that started a new thread also gets false.
            if (parseThread == null || System.Threading.Interlocked.CompareExchange(ref thread, null, parseThread) != parseThread)
                return false;
            stopTimer();
            return true;
        }

        private void parse()
        {
            IMediaExtractor parser = null;
            MediaInfo info = mediaInfo;
            try
            {
                // The factory picks the parser from the host. A malformed url makes new Uri throw
                // here, before the timer starts, and the run ends with UNKNOWN_ERR.
                parser = MediaExtractorFactory.getSimpleParser(url);
                // The timer starts only after the parser is chosen, so the timeout covers Extract
                // alone.
                startTimer();
                parser.Extract(ref info);
                // If the timer already claimed the run, this result is dropped. Otherwise the run
                // ends with the OK error set in parse(url).
                if (!stopParse(System.Threading.Thread.CurrentThread)) return;
                mParserState = CommonLib.ParserState.STOPED;
            }
            catch (ParsingException)
            {
                // Each handler claims the run first, so an exception raised after the timeout
                // cannot overwrite the timer's error. The exception type then picks the error
                // code.
                if (!stopParse(System.Threading.Thread.CurrentThread)) return;
                mError = CommonLib.Error.PARSING_ERR;
                mParserState = CommonLib.ParserState.STOPED;
            }
            catch (LoginException)
            {
                if (!stopParse(System.Threading.Thread.CurrentThread)) return;
                mError = CommonLib.Error.LOGIN_ERR;
                mParserState = CommonLib.ParserState.STOPED;
            }
            catch (NeedLoginException)
            {
                if (!stopParse(System.Threading.Thread.CurrentThread)) return;
                mError = CommonLib.Error.NEED_LOGIN_ERR;
                mParserState = CommonLib.ParserState.STOPED;
            }
            catch (HostNotSupportedException)
            {
                if (!stopParse(System.Threading.Thread.CurrentThread)) return;
                mError = CommonLib.Error.HOST_NOT_SUPPORTED_ERR;
                mParserState = CommonLib.ParserState.STOPED;
            }
            catch (Exception ex)
            {
                // The message is printed before the claim, so it appears even when the timer has
                // already ended the run.
                Console.WriteLine(ex.Message);
                if (!stopParse(System.Threading.Thread.CurrentThread)) return;
                mError = CommonLib.Error.UNKNOWN_ERR;
                mParserState = CommonLib.ParserState.STOPED;
            }
        }

        /// <summary>
        /// Запускает таймер, по окончании работы которого будет остановлен парсинг
        /// </summary>
        private void startTimer()
        {
            // Any earlier timer is stopped first, so only one timer can end the current run.
            stopTimer();
            timer = new Timer();
            timer.Elapsed += OnTimedEvent;
            // Interval is in milliseconds and comes from the shared Constants.PARSER_TIMEOUT.
            timer.Interval = Constants.PARSER_TIMEOUT;
            timer.Enabled = true;
            timer.Start();
        }

        /// <summary>
        /// Обрабатывает срабатывание таймера
        /// </summary>
        /// <param name="source">источник события</param>
        /// <param name="e">параметры события</param>
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Tries to claim whatever thread the field holds now; if the worker already finished,
            // the field is null and nothing happens. The worker itself keeps running, but its
            // later stopParse returns false, so its outcome is ignored.
            if (!stopParse(thread)) return;
            try
            {
                // The connection is checked again, so a lost connection is reported as
                // INTERNET_CONNECTION_ERR rather than as a timeout.
                Checker.checkInternetConnection();
            }
            catch (InternetConnectionException)
            {
                mError = CommonLib.Error.INTERNET_CONNECTION_ERR;
                mParserState = CommonLib.ParserState.STOPED;
                return;
            }
            catch (Exception)
            {
                mError = CommonLib.Error.UNKNOWN_ERR;
                mParserState = CommonLib.ParserState.STOPED;
                return;
            }
            // The connection is fine, so the extraction ran longer than PARSER_TIMEOUT.
            mError = CommonLib.Error.PARSER_TIMEOUT_ERR;
            mParserState = CommonLib.ParserState.STOPED;
        }

        /// <summary>
        /// Thread entry point passed to the Thread constructor in parse(url).
        /// </summary>
        private void ParseThread()
        {
            parse();
        }
    }
}
