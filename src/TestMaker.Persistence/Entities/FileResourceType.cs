/*
 * Kinds of stored file; the tests and example store an image attached to a question.
 */
namespace TestMaker.Persistence.Entities;

public enum FileResourceType
{
    Image,
    Audio,
    Video,
    Document
}
