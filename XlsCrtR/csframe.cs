/*
 * Declares named integer constants for borders, colours, font style and underline, line style,
 * page orientation and size, fill pattern, alignment, text turn and version, with no logic of its
 * own.
 */
namespace XlsCrtR
{
public enum xlBoxType
{btRight=5,
btLeft=4,
btUnder=3,
btOver=2,
btLtc=1,
btBox=0}
public enum xlColor
{xcCyan=15,
xcPink=14,
xcYellow=13,
xcBlue=12,
xcGreen=11,
xcRed=10,
xcWhite=9,
xcBlack=8,
xcDefault=0}
/// <summary>
/// Each non-zero member is a distinct power of two, so styles can be OR-ed together, e.g.
/// xsBold|xsItalic gives 3; xsNormal and xsDefault share 0.
/// </summary>
public enum xlFontStyle
{xsDown=16,
xsUp=8,
xsStrike=4,
xsItalic=2,
xsBold=1,
xsNormal=0,
xsDefault=0}
public enum xlFontULine
{fuDouble=2,
fuNormal=1,
fuNone=0,
fuDefault=0}

/// <summary>
/// Each non-zero value keeps its code in the top byte with zeros in the lower 24 bits, e.g.
/// lsDouble is 6 shifted left 24.
/// </summary>
public enum xlLineStyle
{lsMidChains=0x0d000000,
lsMidChain2=0x0C000000,
lsSlnChain2=0x0b000000,
lsMidChain1=0x0A000000,
lsSlnChain1=0x09000000,
lsMidBroken=0x08000000,
lsSlender=0x07000000,
lsDouble=0x06000000,
lsThick2=0x05000000,
lsDot=0x04000000,
lsBroken=0x03000000,
lsThick=0x02000000,
lsNormal=0x01000000,
lsNone=0,
lsDefault=0}

public enum xlOrient
{orPortrait=2,
orLandscape=0}
public enum xlPaperSize
{psB5=13,
psB4=12,
psA5=11,
psA4=9,
psA3=8,
psExecutive=7,
psRegal=5,
psRejoer=3,
psLetter=1}
/// <summary>
/// Same top-byte layout as xlLineStyle: pn01 through pn18 are 1 through 18 shifted left 24 bits.
/// </summary>
public enum xlPattern
{pn18=0x12000000,
pn17=0x11000000,
pn16=0x10000000,
pn15=0x0f000000,
pn14=0x0E000000,
pn13=0x0D000000,
pn12=0x0C000000,
pn11=0x0B000000,
pn10=0x0A000000,
pn09=0x09000000,
pn08=0x08000000,
pn07=0x07000000,
pn06=0x06000000,
pn05=0x05000000,
pn04=0x04000000,
pn03=0x03000000,
pn02=0x02000000,
pn01=0x01000000}
public enum xlPoint
{ptEndPoint=1,
ptMaxPoint=0
}
/// <summary>
/// Horizontal codes run 20 to 27 and turn codes 100 to 103, so the two ranges never overlap.
/// </summary>
public enum xlPosHorz
{phEven=27,
phSelCenter=26,
phBothEven=25,
phLoop=24,
phRight=23,
phCenter=22,
phLeft=21,
phNormal=20}
public
enum xlPosTurn
{ptTurn90=103,
ptRvTurn90=102,
ptVert=101,
ptHorz=100}
public
enum xlPosVert
{pvEven=4,
pvBothEven=3,
pvDown=2,
pvCenter=1,
pvUp=0}
public
enum xlVersion
{ver2003=2003,
ver2002=2002,
ver2000=2000,
ver97=97,
ver95=95}

}
