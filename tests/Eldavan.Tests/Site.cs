/*
 * Test harness shared by all classes in the "site" collection: one Site launches start.sh, waits
 * until the home page answers, and kills the process tree when xUnit disposes the fixture. Tests
 * drive the site through clients from Client, whose Get and Post extensions block on each
 * response, and seed or inspect the same SQLite file through Sql. All classes share one site and
 * one database, so each test seeds rows under names of its own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Eldavan.Tests
{
    /// <summary>
    /// Starts the site with start.sh on a database made fresh from the schema, and stops it after.
    /// </summary>
    public class Site : IDisposable
    {
        public const string Address = "http://127.0.0.1:8080";
        private readonly Process process;
        private readonly StringBuilder log = new StringBuilder();
        private readonly string database;

        public Site()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                // Trimming the trailing slash first makes each pass climb one real level instead
                // of repeating the starting folder.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            database = Path.Combine(root, "src", "App_Data", "Eldavan.db");
            // No rows from an earlier run remain; File.Delete does nothing when the file is
            // absent.
            File.Delete(database);
            process = new Process
            {
                StartInfo = new ProcessStartInfo("bash", Path.Combine(root, "start.sh"))
                {
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                },
            };
            // Both streams go into one log, locked because the handlers run on other threads; the
            // log is shown only if start-up fails.
            process.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.ErrorDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Polls the home page every half second for up to five minutes; a refused connection
            // surfaces from .Result as AggregateException and counts as not ready yet.
            var deadline = DateTime.UtcNow.AddMinutes(5);
            using (var client = new HttpClient())
            {
                while (true)
                {
                    try
                    {
                        if (client.GetAsync(Address + "/").Result.StatusCode == HttpStatusCode.OK)
                        {
                            return;
                        }
                    }
                    catch (AggregateException)
                    {
                    }
                    // Gives up early once start.sh has exited, kills what is left, and reports the
                    // captured output.
                    if (process.HasExited || DateTime.UtcNow > deadline)
                    {
                        Dispose();
                        throw new Exception("The site did not start:\n" + log);
                    }
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>A client of its own, with its own cookies, that does not follow redirects.</summary>
        public HttpClient Client()
        {
            // Not following redirects lets tests read each redirect's Location header.
            return new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Address) };
        }

        /// <summary>Runs one statement on the site's database and returns the first column of its rows.</summary>
        public List<string> Sql(string sql, params object[] values)
        {
            using (var connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                // Values bind as $0, $1 and so on in order; Sql("... WHERE Id = $0", id) binds id
                // to $0.
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("$" + i, values[i]);
                }
                var rows = new List<string>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Only column 0 is read and every value becomes text, so ids and counts
                        // come back as strings such as "1"; a statement with no rows returns an
                        // empty list.
                        rows.Add(Convert.ToString(reader.GetValue(0)));
                    }
                }
                return rows;
            }
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                // Kill(true) ends the whole process tree, so the server that start.sh launched
                // stops too, not only bash.
                process.Kill(true);
                process.WaitForExit();
            }
        }
    }

    /// <summary>
    /// Marking classes [Collection("site")] makes xUnit build one Site for all of them and run
    /// their tests one after another.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    public static class HttpExtensions
    {
        public static HttpResponseMessage Get(this HttpClient client, string path)
        {
            // .Result blocks until the response arrives, keeping each test's steps in order.
            return client.GetAsync(path).Result;
        }

        public static HttpResponseMessage Post(this HttpClient client, string path, params (string, string)[] fields)
        {
            var form = new List<KeyValuePair<string, string>>();
            foreach (var (name, value) in fields)
            {
                form.Add(new KeyValuePair<string, string>(name, value));
            }
            return client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
        }

        /// <summary>The body, with the white space between tags left out.</summary>
        public static string Text(this HttpResponseMessage response)
        {
            // Tests can then match rows such as <td>a</td><td>b</td> however the view indents
            // them.
            return Regex.Replace(response.Content.ReadAsStringAsync().Result, @">\s+<", "><");
        }
    }
}
