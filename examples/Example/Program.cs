/*
 * Runs one library job chosen by the first argument: check an email address or a phone number,
 * send a mail, create an FTP directory, or compute and print every film's review tags.
 */
using System;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Evrifen.Classifers.TextToTags;
using Evrifen.Service.Utilities;
using Evrifen.Service.Utilities.Email.Service;
using Evrifen.Service.Utilities.Emails;
using Evrifen.Service.Utilities.PhoneNumber;

namespace Example
{
    /// <summary>
    /// One command a job of the libraries.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // With no argument this is null, which falls through to the usage line.
            switch (args.FirstOrDefault())
            {
                case "email":
                    // A job's arguments are not counted first; a missing args[1] or later index
                    // throws IndexOutOfRangeException.
                    Console.WriteLine(new EmailValidator().IsValid(args[1]));
                    break;
                case "phone":
                    Console.WriteLine(new PhoneNumberValidator().IsValid(args[1]));
                    break;
                case "mail":
                    EmailSendManager.Instance.SendEmail(args[1], args[2], args[3]);
                    Console.WriteLine("sent to mail/");
                    break;
                case "ftp":
                    FtpTools.MakeFtpDir(args[1], args[2], args[3]);
                    break;
                case "tags":
                    // The films are typed as Cinema for Build, and the loop prints these same
                    // objects, so it shows the DeepTags Build left on them as 'link: label count,
                    // label count'; a null list prints nothing after the colon.
                    var films = MongoContext.Instance.FilmCollectionFactory.GetCollectionQuery().ToList<Cinema>();
                    new CriticsToTagsBuilder().Build(films);
                    foreach (var film in films)
                        Console.WriteLine($"{film.Link}: " + string.Join(", ",
                            (film.DeepTags ?? new()).Select(t => $"{t.Label} {t.CountIteration}")));
                    break;
                default:
                    Console.WriteLine("usage: email ADDRESS | phone NUMBER | mail TO SUBJECT BODY | ftp FTP-URL LOGIN PASSWORD | tags");
                    break;
            }
        }
    }
}
