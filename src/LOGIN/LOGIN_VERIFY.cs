/*
 * Re-sends the saved email, mobile number and encOT to the verify URL and replaces user.json with
 * the reply only when it is valid; network or parse failures are only logged.
 */
using System;
using System.Net.Http;
using System.Text;

namespace sync.LOGIN
{
    public static class LOGIN_VERIFY
    {
        /// <summary>
        /// Re-checks the saved login with the server; only a valid answer (the account's current
        /// settings, ExE among them) rewrites user.json.
        /// </summary>
        public static void loginVerify()
        {
            try
            {
                // The mobile number goes in the password field, matching what the login form asks
                // for.
                var user = new
                {
                    email = HOME.home.user.email,
                    password = HOME.home.user.MobileNo,
                    encOT = HOME.home.user.encOT
                };
                HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(user), Encoding.UTF8, "application/json");
                // Blocks the calling thread until the reply arrives.
                HttpResponseMessage response = new HttpClient().PostAsync(UrlData.loginVerifyUrl, content).Result;
                string text = response.Content.ReadAsStringAsync().Result;
                if ((string)Newtonsoft.Json.Linq.JObject.Parse(text)["user"] == "valid")
                {
                    Myf.writeFile(HOME.home.exePath + "user.json", text);
                }
            }
            catch (Exception ex)
            {
                Myf.writeError(ex.ToString());
            }
        }
    }
}
