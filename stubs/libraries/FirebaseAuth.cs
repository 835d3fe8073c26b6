// Stand-in for the Firebase.Auth library (email/password sign-in): any non-empty email and password
// sign in and get a fresh token; anything else throws.
using System;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class FirebaseConfig
    {
        public FirebaseConfig(string apiKey) { }
    }

    public class FirebaseAuthLink
    {
        public string FirebaseToken { get; internal set; }
    }

    public class FirebaseAuthProvider
    {
        public FirebaseAuthProvider(FirebaseConfig config) { }

        public Task<FirebaseAuthLink> SignInWithEmailAndPasswordAsync(string email, string password) => Task.Run(() =>
        {
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                throw new InvalidOperationException("INVALID_LOGIN_CREDENTIALS");
            return new FirebaseAuthLink { FirebaseToken = Guid.NewGuid().ToString("N") };
        });
    }
}
