namespace Configuracion {
using Antlr4.Runtime.Misc;
using IParseTreeListener = Antlr4.Runtime.Tree.IParseTreeListener;
using IToken = Antlr4.Runtime.IToken;

/// <summary>
/// This interface defines a complete listener for a parse tree produced by
/// <see cref="valvarioCParser"/>.
/// </summary>
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.13.2")]
[System.CLSCompliant(false)]
public interface InettraCListener : IParseTreeListener {
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.program"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterProgram([NotNull] valvarioCParser.ProgramContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.program"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitProgram([NotNull] valvarioCParser.ProgramContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.CONSTDEC_NUMBER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCONSTDEC_NUMBER([NotNull] valvarioCParser.CONSTDEC_NUMBERContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.CONSTDEC_NUMBER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCONSTDEC_NUMBER([NotNull] valvarioCParser.CONSTDEC_NUMBERContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARDEC"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARDEC([NotNull] valvarioCParser.VARDECContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARDEC"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARDEC([NotNull] valvarioCParser.VARDECContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARDEC_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARDEC_ARRAY([NotNull] valvarioCParser.VARDEC_ARRAYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARDEC_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARDEC_ARRAY([NotNull] valvarioCParser.VARDEC_ARRAYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARINIT_NUMBER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARINIT_NUMBER([NotNull] valvarioCParser.VARINIT_NUMBERContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARINIT_NUMBER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARINIT_NUMBER([NotNull] valvarioCParser.VARINIT_NUMBERContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARINIT_CONST"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARINIT_CONST([NotNull] valvarioCParser.VARINIT_CONSTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARINIT_CONST"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARINIT_CONST([NotNull] valvarioCParser.VARINIT_CONSTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARINIT_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARINIT_ARRAY([NotNull] valvarioCParser.VARINIT_ARRAYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARINIT_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARINIT_ARRAY([NotNull] valvarioCParser.VARINIT_ARRAYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARDEC_ALIAS"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARDEC_ALIAS([NotNull] valvarioCParser.VARDEC_ALIASContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARDEC_ALIAS"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARDEC_ALIAS([NotNull] valvarioCParser.VARDEC_ALIASContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARDEC_ALIAS_BIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARDEC_ALIAS_BIT([NotNull] valvarioCParser.VARDEC_ALIAS_BITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARDEC_ALIAS_BIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARDEC_ALIAS_BIT([NotNull] valvarioCParser.VARDEC_ALIAS_BITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.SLAVEDEC"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSLAVEDEC([NotNull] valvarioCParser.SLAVEDECContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.SLAVEDEC"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSLAVEDEC([NotNull] valvarioCParser.SLAVEDECContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARDECLIST_SINGLE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARDECLIST_SINGLE([NotNull] valvarioCParser.VARDECLIST_SINGLEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARDECLIST_SINGLE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARDECLIST_SINGLE([NotNull] valvarioCParser.VARDECLIST_SINGLEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VARDECLIST_MULT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVARDECLIST_MULT([NotNull] valvarioCParser.VARDECLIST_MULTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VARDECLIST_MULT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVARDECLIST_MULT([NotNull] valvarioCParser.VARDECLIST_MULTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.NUMBER_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNUMBER_EXPRESSION([NotNull] valvarioCParser.NUMBER_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.NUMBER_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNUMBER_EXPRESSION([NotNull] valvarioCParser.NUMBER_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.NEGATIVE_NUMBER_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNEGATIVE_NUMBER_EXPRESSION([NotNull] valvarioCParser.NEGATIVE_NUMBER_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.NEGATIVE_NUMBER_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNEGATIVE_NUMBER_EXPRESSION([NotNull] valvarioCParser.NEGATIVE_NUMBER_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_1D_LITERAL"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_1D_LITERAL([NotNull] valvarioCParser.ARRAY_1D_LITERALContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_1D_LITERAL"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_1D_LITERAL([NotNull] valvarioCParser.ARRAY_1D_LITERALContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_1D_CONSTANT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_1D_CONSTANT([NotNull] valvarioCParser.ARRAY_1D_CONSTANTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_1D_CONSTANT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_1D_CONSTANT([NotNull] valvarioCParser.ARRAY_1D_CONSTANTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_LITERAL_LITERAL"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_2D_LITERAL_LITERAL([NotNull] valvarioCParser.ARRAY_2D_LITERAL_LITERALContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_LITERAL_LITERAL"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_2D_LITERAL_LITERAL([NotNull] valvarioCParser.ARRAY_2D_LITERAL_LITERALContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_CONSTANT_CONSTANT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_2D_CONSTANT_CONSTANT([NotNull] valvarioCParser.ARRAY_2D_CONSTANT_CONSTANTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_CONSTANT_CONSTANT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_2D_CONSTANT_CONSTANT([NotNull] valvarioCParser.ARRAY_2D_CONSTANT_CONSTANTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_LITERAL_CONSTANT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_2D_LITERAL_CONSTANT([NotNull] valvarioCParser.ARRAY_2D_LITERAL_CONSTANTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_LITERAL_CONSTANT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_2D_LITERAL_CONSTANT([NotNull] valvarioCParser.ARRAY_2D_LITERAL_CONSTANTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_CONSTANT_LITERAL"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_2D_CONSTANT_LITERAL([NotNull] valvarioCParser.ARRAY_2D_CONSTANT_LITERALContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_2D_CONSTANT_LITERAL"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_2D_CONSTANT_LITERAL([NotNull] valvarioCParser.ARRAY_2D_CONSTANT_LITERALContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.STORAGE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSTORAGE([NotNull] valvarioCParser.STORAGEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.STORAGE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSTORAGE([NotNull] valvarioCParser.STORAGEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.CLASS_DEF"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCLASS_DEF([NotNull] valvarioCParser.CLASS_DEFContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.CLASS_DEF"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCLASS_DEF([NotNull] valvarioCParser.CLASS_DEFContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.TYPE_DEF"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterTYPE_DEF([NotNull] valvarioCParser.TYPE_DEFContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.TYPE_DEF"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitTYPE_DEF([NotNull] valvarioCParser.TYPE_DEFContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.QUERYDEC"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterQUERYDEC([NotNull] valvarioCParser.QUERYDECContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.QUERYDEC"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitQUERYDEC([NotNull] valvarioCParser.QUERYDECContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.QUERYDEC_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterQUERYDEC_ARRAY([NotNull] valvarioCParser.QUERYDEC_ARRAYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.QUERYDEC_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitQUERYDEC_ARRAY([NotNull] valvarioCParser.QUERYDEC_ARRAYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.constParam"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterConstParam([NotNull] valvarioCParser.ConstParamContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.constParam"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitConstParam([NotNull] valvarioCParser.ConstParamContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.paramList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterParamList([NotNull] valvarioCParser.ParamListContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.paramList"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitParamList([NotNull] valvarioCParser.ParamListContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_VAR"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_VAR([NotNull] valvarioCParser.ASSIGNMENT_VARContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_VAR"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_VAR([NotNull] valvarioCParser.ASSIGNMENT_VARContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_COMPOUND_VAR"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_COMPOUND_VAR([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_VARContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_COMPOUND_VAR"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_COMPOUND_VAR([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_VARContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_VARBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_VARBIT([NotNull] valvarioCParser.ASSIGNMENT_VARBITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_VARBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_VARBIT([NotNull] valvarioCParser.ASSIGNMENT_VARBITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_ARRAY([NotNull] valvarioCParser.ASSIGNMENT_ARRAYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_ARRAY([NotNull] valvarioCParser.ASSIGNMENT_ARRAYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_COMPOUND_ARRAY([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_ARRAYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_COMPOUND_ARRAY([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_ARRAYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAY2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_ARRAY2D([NotNull] valvarioCParser.ASSIGNMENT_ARRAY2DContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAY2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_ARRAY2D([NotNull] valvarioCParser.ASSIGNMENT_ARRAY2DContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_COMPOUND_ARRAY2D([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY2DContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_COMPOUND_ARRAY2D([NotNull] valvarioCParser.ASSIGNMENT_COMPOUND_ARRAY2DContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAYBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_ARRAYBIT([NotNull] valvarioCParser.ASSIGNMENT_ARRAYBITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAYBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_ARRAYBIT([NotNull] valvarioCParser.ASSIGNMENT_ARRAYBITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAYBIT2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_ARRAYBIT2D([NotNull] valvarioCParser.ASSIGNMENT_ARRAYBIT2DContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_ARRAYBIT2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_ARRAYBIT2D([NotNull] valvarioCParser.ASSIGNMENT_ARRAYBIT2DContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterASSIGNMENT_INCREMENT([NotNull] valvarioCParser.ASSIGNMENT_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ASSIGNMENT_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitASSIGNMENT_INCREMENT([NotNull] valvarioCParser.ASSIGNMENT_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.EXPRESSION1"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEXPRESSION1([NotNull] valvarioCParser.EXPRESSION1Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.EXPRESSION1"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEXPRESSION1([NotNull] valvarioCParser.EXPRESSION1Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.EXPRESSION2"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEXPRESSION2([NotNull] valvarioCParser.EXPRESSION2Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.EXPRESSION2"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEXPRESSION2([NotNull] valvarioCParser.EXPRESSION2Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.EXPRESSION3"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEXPRESSION3([NotNull] valvarioCParser.EXPRESSION3Context context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.EXPRESSION3"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEXPRESSION3([NotNull] valvarioCParser.EXPRESSION3Context context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.OR_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterOR_EXPRESSION_EMPTY([NotNull] valvarioCParser.OR_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.OR_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitOR_EXPRESSION_EMPTY([NotNull] valvarioCParser.OR_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.OR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterOR_EXPRESSION([NotNull] valvarioCParser.OR_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.OR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitOR_EXPRESSION([NotNull] valvarioCParser.OR_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.AND_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAND_EXPRESSION_EMPTY([NotNull] valvarioCParser.AND_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.AND_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAND_EXPRESSION_EMPTY([NotNull] valvarioCParser.AND_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.AND_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterAND_EXPRESSION([NotNull] valvarioCParser.AND_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.AND_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitAND_EXPRESSION([NotNull] valvarioCParser.AND_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.BINOR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBINOR_EXPRESSION([NotNull] valvarioCParser.BINOR_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.BINOR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBINOR_EXPRESSION([NotNull] valvarioCParser.BINOR_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.BINOR_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBINOR_EXPRESSION_EMPTY([NotNull] valvarioCParser.BINOR_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.BINOR_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBINOR_EXPRESSION_EMPTY([NotNull] valvarioCParser.BINOR_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.BINEXOR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBINEXOR_EXPRESSION([NotNull] valvarioCParser.BINEXOR_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.BINEXOR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBINEXOR_EXPRESSION([NotNull] valvarioCParser.BINEXOR_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.BINEXOR_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBINEXOR_EXPRESSION_EMPTY([NotNull] valvarioCParser.BINEXOR_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.BINEXOR_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBINEXOR_EXPRESSION_EMPTY([NotNull] valvarioCParser.BINEXOR_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.BINAND_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBINAND_EXPRESSION_EMPTY([NotNull] valvarioCParser.BINAND_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.BINAND_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBINAND_EXPRESSION_EMPTY([NotNull] valvarioCParser.BINAND_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.BINAND_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBINAND_EXPRESSION([NotNull] valvarioCParser.BINAND_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.BINAND_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBINAND_EXPRESSION([NotNull] valvarioCParser.BINAND_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.NEQ_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterNEQ_EXPRESSION([NotNull] valvarioCParser.NEQ_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.NEQ_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitNEQ_EXPRESSION([NotNull] valvarioCParser.NEQ_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.EQ_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEQ_EXPRESSION([NotNull] valvarioCParser.EQ_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.EQ_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEQ_EXPRESSION([NotNull] valvarioCParser.EQ_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.EQ_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterEQ_EXPRESSION_EMPTY([NotNull] valvarioCParser.EQ_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.EQ_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitEQ_EXPRESSION_EMPTY([NotNull] valvarioCParser.EQ_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.COMPARE_GT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCOMPARE_GT_EXPRESSION([NotNull] valvarioCParser.COMPARE_GT_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.COMPARE_GT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCOMPARE_GT_EXPRESSION([NotNull] valvarioCParser.COMPARE_GT_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.COMPARE_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCOMPARE_EXPRESSION_EMPTY([NotNull] valvarioCParser.COMPARE_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.COMPARE_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCOMPARE_EXPRESSION_EMPTY([NotNull] valvarioCParser.COMPARE_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.COMPARE_LT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCOMPARE_LT_EXPRESSION([NotNull] valvarioCParser.COMPARE_LT_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.COMPARE_LT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCOMPARE_LT_EXPRESSION([NotNull] valvarioCParser.COMPARE_LT_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.COMPARE_LTE_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCOMPARE_LTE_EXPRESSION([NotNull] valvarioCParser.COMPARE_LTE_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.COMPARE_LTE_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCOMPARE_LTE_EXPRESSION([NotNull] valvarioCParser.COMPARE_LTE_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.COMPARE_GTE_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterCOMPARE_GTE_EXPRESSION([NotNull] valvarioCParser.COMPARE_GTE_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.COMPARE_GTE_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitCOMPARE_GTE_EXPRESSION([NotNull] valvarioCParser.COMPARE_GTE_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ADD_EXIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterADD_EXIT([NotNull] valvarioCParser.ADD_EXITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ADD_EXIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitADD_EXIT([NotNull] valvarioCParser.ADD_EXITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ADD_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterADD_EXPRESSION([NotNull] valvarioCParser.ADD_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ADD_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitADD_EXPRESSION([NotNull] valvarioCParser.ADD_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.SUB_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterSUB_EXPRESSION([NotNull] valvarioCParser.SUB_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.SUB_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitSUB_EXPRESSION([NotNull] valvarioCParser.SUB_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.MULT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMULT_EXPRESSION([NotNull] valvarioCParser.MULT_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.MULT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMULT_EXPRESSION([NotNull] valvarioCParser.MULT_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.DIV_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterDIV_EXPRESSION([NotNull] valvarioCParser.DIV_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.DIV_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitDIV_EXPRESSION([NotNull] valvarioCParser.DIV_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.MULT_EXIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMULT_EXIT([NotNull] valvarioCParser.MULT_EXITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.MULT_EXIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMULT_EXIT([NotNull] valvarioCParser.MULT_EXITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.MOD_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterMOD_EXPRESSION([NotNull] valvarioCParser.MOD_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.MOD_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitMOD_EXPRESSION([NotNull] valvarioCParser.MOD_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.UNARY_NOT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterUNARY_NOT_EXPRESSION([NotNull] valvarioCParser.UNARY_NOT_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.UNARY_NOT_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitUNARY_NOT_EXPRESSION([NotNull] valvarioCParser.UNARY_NOT_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.UNARY_NEG_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterUNARY_NEG_EXPRESSION([NotNull] valvarioCParser.UNARY_NEG_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.UNARY_NEG_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitUNARY_NEG_EXPRESSION([NotNull] valvarioCParser.UNARY_NEG_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.UNARY_MINUS_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterUNARY_MINUS_EXPRESSION([NotNull] valvarioCParser.UNARY_MINUS_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.UNARY_MINUS_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitUNARY_MINUS_EXPRESSION([NotNull] valvarioCParser.UNARY_MINUS_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.UNARY_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterUNARY_EXPRESSION_EMPTY([NotNull] valvarioCParser.UNARY_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.UNARY_EXPRESSION_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitUNARY_EXPRESSION_EMPTY([NotNull] valvarioCParser.UNARY_EXPRESSION_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_VAR"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_VAR([NotNull] valvarioCParser.VALUE_EXPRESSION_VARContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_VAR"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_VAR([NotNull] valvarioCParser.VALUE_EXPRESSION_VARContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_ARRAY([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_ARRAY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_ARRAY([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_ARRAY2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_ARRAY2D([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAY2DContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_ARRAY2D"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_ARRAY2D([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAY2DContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_VARBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_VARBIT([NotNull] valvarioCParser.VALUE_EXPRESSION_VARBITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_VARBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_VARBIT([NotNull] valvarioCParser.VALUE_EXPRESSION_VARBITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_ARRAYBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_ARRAYBIT([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYBITContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_ARRAYBIT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_ARRAYBIT([NotNull] valvarioCParser.VALUE_EXPRESSION_ARRAYBITContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_FUNCTION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_FUNCTION([NotNull] valvarioCParser.VALUE_EXPRESSION_FUNCTIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_FUNCTION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_FUNCTION([NotNull] valvarioCParser.VALUE_EXPRESSION_FUNCTIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_EXPRESSION([NotNull] valvarioCParser.VALUE_EXPRESSION_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_EXPRESSION([NotNull] valvarioCParser.VALUE_EXPRESSION_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_NUMBER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_NUMBER([NotNull] valvarioCParser.VALUE_EXPRESSION_NUMBERContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_NUMBER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_NUMBER([NotNull] valvarioCParser.VALUE_EXPRESSION_NUMBERContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVALUE_EXPRESSION_INCREMENT([NotNull] valvarioCParser.VALUE_EXPRESSION_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VALUE_EXPRESSION_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVALUE_EXPRESSION_INCREMENT([NotNull] valvarioCParser.VALUE_EXPRESSION_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VAR_POST_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVAR_POST_INCREMENT([NotNull] valvarioCParser.VAR_POST_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VAR_POST_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVAR_POST_INCREMENT([NotNull] valvarioCParser.VAR_POST_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_POST_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_POST_INCREMENT([NotNull] valvarioCParser.ARRAY_POST_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_POST_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_POST_INCREMENT([NotNull] valvarioCParser.ARRAY_POST_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY2D_POST_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY2D_POST_INCREMENT([NotNull] valvarioCParser.ARRAY2D_POST_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY2D_POST_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY2D_POST_INCREMENT([NotNull] valvarioCParser.ARRAY2D_POST_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.VAR_PRE_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterVAR_PRE_INCREMENT([NotNull] valvarioCParser.VAR_PRE_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.VAR_PRE_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitVAR_PRE_INCREMENT([NotNull] valvarioCParser.VAR_PRE_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY_PRE_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY_PRE_INCREMENT([NotNull] valvarioCParser.ARRAY_PRE_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY_PRE_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY_PRE_INCREMENT([NotNull] valvarioCParser.ARRAY_PRE_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ARRAY2D_PRE_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterARRAY2D_PRE_INCREMENT([NotNull] valvarioCParser.ARRAY2D_PRE_INCREMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ARRAY2D_PRE_INCREMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitARRAY2D_PRE_INCREMENT([NotNull] valvarioCParser.ARRAY2D_PRE_INCREMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.statement"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterStatement([NotNull] valvarioCParser.StatementContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.statement"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitStatement([NotNull] valvarioCParser.StatementContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FUNCTION_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFUNCTION_STATEMENT([NotNull] valvarioCParser.FUNCTION_STATEMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FUNCTION_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFUNCTION_STATEMENT([NotNull] valvarioCParser.FUNCTION_STATEMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FUNCTION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFUNCTION([NotNull] valvarioCParser.FUNCTIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FUNCTION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFUNCTION([NotNull] valvarioCParser.FUNCTIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAM_SINGLE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFUNCTION_PARAM_SINGLE([NotNull] valvarioCParser.FUNCTION_PARAM_SINGLEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAM_SINGLE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFUNCTION_PARAM_SINGLE([NotNull] valvarioCParser.FUNCTION_PARAM_SINGLEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAM_LIST"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFUNCTION_PARAM_LIST([NotNull] valvarioCParser.FUNCTION_PARAM_LISTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAM_LIST"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFUNCTION_PARAM_LIST([NotNull] valvarioCParser.FUNCTION_PARAM_LISTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAM_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFUNCTION_PARAM_EMPTY([NotNull] valvarioCParser.FUNCTION_PARAM_EMPTYContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAM_EMPTY"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFUNCTION_PARAM_EMPTY([NotNull] valvarioCParser.FUNCTION_PARAM_EMPTYContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAMETER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFUNCTION_PARAMETER([NotNull] valvarioCParser.FUNCTION_PARAMETERContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FUNCTION_PARAMETER"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFUNCTION_PARAMETER([NotNull] valvarioCParser.FUNCTION_PARAMETERContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.IF_STATEMENT_WITHOUT_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterIF_STATEMENT_WITHOUT_ELSE([NotNull] valvarioCParser.IF_STATEMENT_WITHOUT_ELSEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.IF_STATEMENT_WITHOUT_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitIF_STATEMENT_WITHOUT_ELSE([NotNull] valvarioCParser.IF_STATEMENT_WITHOUT_ELSEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.IF_STATEMENT_WITH_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterIF_STATEMENT_WITH_ELSE([NotNull] valvarioCParser.IF_STATEMENT_WITH_ELSEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.IF_STATEMENT_WITH_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitIF_STATEMENT_WITH_ELSE([NotNull] valvarioCParser.IF_STATEMENT_WITH_ELSEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.IF_EXPRESSION_WITHOUT_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterIF_EXPRESSION_WITHOUT_ELSE([NotNull] valvarioCParser.IF_EXPRESSION_WITHOUT_ELSEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.IF_EXPRESSION_WITHOUT_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitIF_EXPRESSION_WITHOUT_ELSE([NotNull] valvarioCParser.IF_EXPRESSION_WITHOUT_ELSEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.THEN_STATEMENT_WITHOUT_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterTHEN_STATEMENT_WITHOUT_ELSE([NotNull] valvarioCParser.THEN_STATEMENT_WITHOUT_ELSEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.THEN_STATEMENT_WITHOUT_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitTHEN_STATEMENT_WITHOUT_ELSE([NotNull] valvarioCParser.THEN_STATEMENT_WITHOUT_ELSEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.IF_EXPRESSION_WITH_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterIF_EXPRESSION_WITH_ELSE([NotNull] valvarioCParser.IF_EXPRESSION_WITH_ELSEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.IF_EXPRESSION_WITH_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitIF_EXPRESSION_WITH_ELSE([NotNull] valvarioCParser.IF_EXPRESSION_WITH_ELSEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.THEN_STATEMENT_WITH_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterTHEN_STATEMENT_WITH_ELSE([NotNull] valvarioCParser.THEN_STATEMENT_WITH_ELSEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.THEN_STATEMENT_WITH_ELSE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitTHEN_STATEMENT_WITH_ELSE([NotNull] valvarioCParser.THEN_STATEMENT_WITH_ELSEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.ELSE_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterELSE_STATEMENT([NotNull] valvarioCParser.ELSE_STATEMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.ELSE_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitELSE_STATEMENT([NotNull] valvarioCParser.ELSE_STATEMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.whileStatement"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterWhileStatement([NotNull] valvarioCParser.WhileStatementContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.whileStatement"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitWhileStatement([NotNull] valvarioCParser.WhileStatementContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.WHILE_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterWHILE_EXPRESSION([NotNull] valvarioCParser.WHILE_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.WHILE_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitWHILE_EXPRESSION([NotNull] valvarioCParser.WHILE_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.WHILE_THEN_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterWHILE_THEN_STATEMENT([NotNull] valvarioCParser.WHILE_THEN_STATEMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.WHILE_THEN_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitWHILE_THEN_STATEMENT([NotNull] valvarioCParser.WHILE_THEN_STATEMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.forStatement"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterForStatement([NotNull] valvarioCParser.ForStatementContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.forStatement"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitForStatement([NotNull] valvarioCParser.ForStatementContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FOR_ASSIGNMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFOR_ASSIGNMENT([NotNull] valvarioCParser.FOR_ASSIGNMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FOR_ASSIGNMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFOR_ASSIGNMENT([NotNull] valvarioCParser.FOR_ASSIGNMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FOR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFOR_EXPRESSION([NotNull] valvarioCParser.FOR_EXPRESSIONContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FOR_EXPRESSION"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFOR_EXPRESSION([NotNull] valvarioCParser.FOR_EXPRESSIONContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FOR_UPDATE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFOR_UPDATE([NotNull] valvarioCParser.FOR_UPDATEContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FOR_UPDATE"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFOR_UPDATE([NotNull] valvarioCParser.FOR_UPDATEContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.FOR_THEN_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterFOR_THEN_STATEMENT([NotNull] valvarioCParser.FOR_THEN_STATEMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.FOR_THEN_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitFOR_THEN_STATEMENT([NotNull] valvarioCParser.FOR_THEN_STATEMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by <see cref="valvarioCParser.TASK_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterTASK_STATEMENT([NotNull] valvarioCParser.TASK_STATEMENTContext context);
	/// <summary>
	/// Exit a parse tree produced by <see cref="valvarioCParser.TASK_STATEMENT"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitTASK_STATEMENT([NotNull] valvarioCParser.TASK_STATEMENTContext context);
	/// <summary>
	/// Enter a parse tree produced by the <c>BlockStatement</c>
	/// labeled alternative in <see cref="valvarioCParser.block"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void EnterBlockStatement([NotNull] valvarioCParser.BlockStatementContext context);
	/// <summary>
	/// Exit a parse tree produced by the <c>BlockStatement</c>
	/// labeled alternative in <see cref="valvarioCParser.block"/>.
	/// </summary>
	/// <param name="context">The parse tree.</param>
	void ExitBlockStatement([NotNull] valvarioCParser.BlockStatementContext context);
}
} // namespace Configuracion
