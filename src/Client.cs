/*
 * Sends the game's requests to its server and hands back what the server answers. Ask sends a GET
 * when there is no body and a POST of JSON when there is one, then blocks on the result. It
 * returns the parsed reply, or null on any failure. The public calls tag each request with the
 * device id, and send or receive the achievements held by AchievementsLoad. Callers get null, or
 * nothing changes, whenever the server can't be reached.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The game's client of its server: JSON over HTTP to the address in GAME_SERVER. The player is
    /// known by the device id. Any failure counts as offline.
    /// </summary>
    public static class Client
    {
        /// <summary>
        /// A single client for every call; the timeout bounds how long a blocked caller waits.
        /// </summary>
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

        public static string Server
        {
            get
            {
                string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080/";
                return server.EndsWith("/") ? server : server + "/";
            }
        }

        static JObject Ask(string path, object body)
        {
            try
            {
                // Waiting on .Result makes each call synchronous on the calling thread.
                HttpResponseMessage response = body == null
                    ? http.GetAsync(Server + path).Result
                    : http.PostAsync(Server + path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result;
                response.EnsureSuccessStatusCode();
                return JObject.Parse(response.Content.ReadAsStringAsync().Result);
            }
            catch (Exception)
            {
                // A failed connection, a timeout, a non-success status and a body that isn't JSON
                // all end here as null.
                return null;
            }
        }

        public static void login()
        {
            JToken kept = Ask("login", new { id = SystemInfo.deviceUniqueIdentifier })?["achievements"];
            // A JSON null or empty object has no values, so local achievements are kept when the
            // server has none.
            if (kept != null && kept.HasValues)
            {
                AchievementsLoad.SetAchi(kept.ToObject<Dictionary<string, string>>());
            }
        }

        public static void quit()
        {
            Ask("quit", new { id = SystemInfo.deviceUniqueIdentifier, achievements = AchievementsLoad.GetAchi() });
        }

        public static void commitGameData(List<GameTime> list)
        {
            Ask("commitGameData", new { id = SystemInfo.deviceUniqueIdentifier, games = list });
        }

        public static RankList getRankList()
        {
            // The device id is escaped because it goes into the query string.
            return Ask("rankList?id=" + Uri.EscapeDataString(SystemInfo.deviceUniqueIdentifier), null)?.ToObject<RankList>();
        }

        public static string GetLatestVersion()
        {
            return (string)Ask("latestVersion", null)?["version"];
        }
    }
}
