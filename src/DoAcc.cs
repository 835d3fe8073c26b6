/*
 * Writes the web-side companions of the JSON export. An .htaccess file in localJsonPath blocks
 * direct HTTP access to .zip, .jpg and .json files and turns off directory listings. access.php
 * and iaccess.php receive the same PHP script, which returns a named JSON file only when the
 * posted token equals HOME.home.CLDB as it was at generation time. zipacs.php, written beside the
 * executable, serves a ZIP file under the same token check. There is no try/catch, so a write
 * failure goes to the caller, and the single progress step happens only after the last file is
 * written.
 */
using System.IO;
using System.Windows.Forms;

namespace sync
{
    public class DoAcc
    {
        public static void get()
        {
            // RewriteRule with [F] answers 403 for paths ending in .zip, .jpg or .json, Options
            // -Indexes stops directory listings, and the Files block also denies .json. The PHP
            // scripts read the JSON from disk with file_get_contents, so these rules do not stop
            // them.
            string htaccess = "RewriteRule \\.(zip|jpg|json)$ - [F]\nOptions -Indexes\n<Files ~ \"\\.json\">\n     Order allow,deny\n     Deny from all\n </Files> ";
            using (StreamWriter txt = File.CreateText(
                       HOME.home.localJsonPath + ".htaccess"))
            {
                txt.WriteLine(htaccess);
                txt.Close();
            }


            // php script to access json file

            string access_php = "<?php \n" +
                                "header('Access-Control-Allow-Origin: *'); \n" +
                                "header('Content-type: text/javascript'); \n" +
                           @"$Musertoken =" + @"$_POST['Musertoken'];" + " \n" +
                           @"$key =" + @"$_POST['key'];" + " \n" +

                           @"if ($Musertoken === '" + HOME.home.CLDB + "')" + "{ \n" +

                           @"$filepath =" + @"basename($key).'.json';" + " \n" +
                           "if (!file_exists($filepath)) \n" +
                           "{ \n" +
                           @" echo 'file not found';" + " \n" +
                           "} else \n" +
                           "{ \n" +
                           @" $json = file_get_contents($filepath);" + " \n" +
                            @" echo $json;" + " \n" +
                           "} \n} else \n { \n  echo 'invalid user'; \n }";

            // The script accepts POST fields Musertoken and key. basename drops any directory part
            // of key, so only a key.json beside the script is read. The script echoes the file
            // content, "file not found", or "invalid user" when the token differs from the CLDB
            // value written in here.
            using (StreamWriter txt = File.CreateText(
                       HOME.home.localJsonPath + "access.php"))
            {
                txt.WriteLine(access_php);
                txt.Close();
            }
            // iaccess.php gets the same script text, rebuilt from an identical string, so the two
            // files stay interchangeable.
            access_php = "<?php \n" +
                        "header('Access-Control-Allow-Origin: *'); \n" +
                        "header('Content-type: text/javascript'); \n" +
                   @"$Musertoken =" + @"$_POST['Musertoken'];" + " \n" +
                   @"$key =" + @"$_POST['key'];" + " \n" +

                   @"if ($Musertoken === '" + HOME.home.CLDB + "')" + "{ \n" +

                   @"$filepath =" + @"basename($key).'.json';" + " \n" +
                   "if (!file_exists($filepath)) \n" +
                   "{ \n" +
                   @" echo 'file not found';" + " \n" +
                   "} else \n" +
                   "{ \n" +
                   @" $json = file_get_contents($filepath);" + " \n" +
                    @" echo $json;" + " \n" +
                   "} \n} else \n { \n  echo 'invalid user'; \n }";

            using (StreamWriter txt = File.CreateText(
                       HOME.home.localJsonPath + "iaccess.php"))
            {
                txt.WriteLine(access_php);
                txt.Close();
            }


            // php script to download zip file

            string zipacs_php = "<?php\r\n" +
                                       "error_reporting(E_ALL);\r\n" +
                                       "ini_set('display_errors', 1);\r\n" +
                                       "header('Content-type: text/javascript');\r\n" +

                                       "$resObj = array();\r\n" +
                                       "$FILE_NAME = $_REQUEST['FILE_NAME'];\r\n" +
                                       "$CLNT = $_REQUEST['CLNT'];\r\n" +
                                       "$CLDB = $_REQUEST['CLDB'];\r\n" +
                                       "$Musertoken = $_REQUEST['Musertoken'];\r\n" +

                                       "$flname = '';\r\n" +
                                       "if (isset($_REQUEST['flname']) && $_REQUEST['flname'] != '') {\r\n" +
                                       "   $flname = $_REQUEST['flname'] . '/';\r\n" +
                                       "}\r\n" +

                                       "$extraPath = '';\r\n" +
                                       "if (isset($_REQUEST['extraPath']) && $_REQUEST['extraPath'] != '') {\r\n" +
                                       "   $extraPath = $_REQUEST['extraPath'] . '/';\r\n" +
                                       "}\r\n" +

                                       "if ($Musertoken === '" + HOME.home.CLDB + "') {\r\n" +

                                       "  if ($CLNT != null && $CLNT != '' && $CLDB != null && $CLDB != '') {\r\n" +

                                       "      $Epath = 'ZIP/'.basename($FILE_NAME) . '.zip';\r\n" +

                                       "      if (file_exists($Epath)) {\r\n" +
                                       "         header('Content-Type: application/zip');\r\n" +
                                       "         header('Content-Length: ' . filesize($Epath));\r\n" +
                                       "         header('Content-Disposition: attachment; filename=name.zip');\r\n" +
                                       "         readfile($Epath);\r\n" +
                                       "        } else {\r\n" +
                                       "         $resObj['p'] = 'invalid';\r\n" +
                                       "         //   $resObj['px']=$Epath; \r\n" +
                                       "         echo json_encode($resObj);\r\n" +
                                       "    }\r\n" +
                                       "} else\r\n" +
                                       "{\r\n" +
                                       "      $resObj['user'] = 'invalid';\r\n" +
                                       "    echo json_encode($resObj);\r\n" +
                                       "}\r\n" +
                                       "} else\r\n" +
                                       "{\r\n" +
                                       "   $resObj['user'] = 'invalid';\r\n" +
                                       "    echo json_encode($resObj);\r\n" +
                                       "}\r\n";
            // zipacs.php goes to HOME.home.exePath, not localJsonPath. It requires the token to
            // match and CLNT and CLDB to be non-empty, then streams ZIP/<basename of
            // FILE_NAME>.zip as an attachment named name.zip. Otherwise it returns JSON with p or
            // user set to "invalid".
            using (StreamWriter txt = File.CreateText(HOME.home.exePath + "\\zipacs.php"))
            {
                txt.WriteLine(zipacs_php);
                // The progress step is reported before the writer closes, so the UI can advance
                // just before zipacs.php is flushed.
                HOME.home.persentProgress.Invoke(new UpdateUi(Myf.UiDoSome));
                txt.Close();
            }
        }
    }
}
